/*
 * Keeps a highscore list for each scene, stored as JSON in PlayerPrefs under "Highscore_" plus the
 * scene name. Start loads the list or seeds it, then sorts and saves it. Every frame, Update sorts
 * the list and passes it to the HighscoreTable as rows of four strings. AddEntry inserts
 * qualifying results and saves. Because entries and highscoreTagName are static, every instance
 * shares one list and the scene name set last.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections.Generic;

public class Highscore : MonoBehaviour
{

    static public string highscoreTagName = "level1";

    public HighscoreTable table;

    [System.Serializable]
    private class Highscores {
        public List<HighscoreEntry> highscoreList;
    }

    [System.Serializable]
    private class HighscoreEntry {

        public string name;
        public int kudos;
        public float time;
        public int score;

        public HighscoreEntry(string name, int kudos, float time) {
            this.name = name;
            this.kudos = kudos;
            this.time = time;
            // Many kudos in little time score best. For 7 kudos in 62 s, 7 / √62 ≈ 0.889, and
            // times 1000 this rounds to 889. time must be positive.
            this.score = Mathf.RoundToInt(kudos / Mathf.Sqrt(time) * 1000);
        }
    }

    static private List<HighscoreEntry> entries;

    private float spacePressed;

    /// <summary>
    /// Replaces the shared list with ten fixed sample entries, then sorts and saves them under
    /// tagName, overwriting what was stored there.
    /// </summary>
    static public void GenerateDummyData (string tagName) {
        entries = new List<HighscoreEntry>();
        entries.Add(new HighscoreEntry("Max Sample", 7, 62));
        entries.Add(new HighscoreEntry("Big Ben", 11, 103));
        entries.Add(new HighscoreEntry("Knight of NI", 4, 44));
        entries.Add(new HighscoreEntry("Prof. D", 2, 41));
        entries.Add(new HighscoreEntry("Alice Dawn", 14, 92));
        entries.Add(new HighscoreEntry("Unnamed", 20, 94));
        entries.Add(new HighscoreEntry("Nickname", 15, 78));
        entries.Add(new HighscoreEntry("Enix G.", 26, 125));
        entries.Add(new HighscoreEntry("Laura LabVIEW", 3, 223));
        entries.Add(new HighscoreEntry("Wired", 45, 89));


        SortData();
        SaveData(tagName);


    }

    // Start is called before the first frame update
    void Start() {
        highscoreTagName = SceneManager.GetActiveScene().name;
        entries = new List<HighscoreEntry>();
        LoadData(highscoreTagName);
        SortData();
        SaveData(highscoreTagName);
    }

    // Update is called once per frame
    void Update() {
        UpdateTable();

        // Ctrl+Space opens a five-second window, and Ctrl+R inside it resets the scores to the
        // sample data. Each other frame counts the window down.
        if (Input.GetKey(KeyCode.LeftControl) && Input.GetKeyDown(KeyCode.Space)) {
            spacePressed = 5;
        }else {
            spacePressed -= Time.deltaTime;
        }

        if (Input.GetKey(KeyCode.LeftControl) && Input.GetKeyDown(KeyCode.R)) {
            if (spacePressed > 0) {
                GenerateDummyData(highscoreTagName);
                spacePressed = 0;
            }
        }
    }


    // Check if this is a highscore
    public bool IsHighscore(int kudos, float time) {
        // A result is a highscore when it beats at least one stored score, so with an empty list
        // it never is.
        HighscoreEntry testEntry = new HighscoreEntry("", kudos, time);
        bool isHighscore = false;
        foreach (HighscoreEntry entry in entries) {
            isHighscore = (testEntry.score > entry.score) || isHighscore;
        }
        return isHighscore;
    }

    // Calculate Score
    public int CalculateScore(int kudos, float time) {
        return new HighscoreEntry("", kudos, time).score;
    }

    // Add Entry to global list
    public void AddEntry(string name, int kudos, float time) {
        

        // Add entry at right score position
        HighscoreEntry highscoreEntry = new HighscoreEntry(name, kudos, time);
        int indexToInsert = 0;
        // With an empty list the lowest score counts as 0, so a zero score only gets in while the
        // table has free rows.
        int lowerThanLowscore = 0;
        if (entries.Count > 0)
            lowerThanLowscore = entries[entries.Count - 1].score;
        if (highscoreEntry.score > lowerThanLowscore || entries.Count < table.lineCount) {
            indexToInsert = table.lineCount;
            // Position here does not decide the display order, because UpdateTable sorts the list
            // again before building rows.
            int i = 0;
            foreach (HighscoreEntry entry in entries) {
                if (highscoreEntry.score > entry.score) {
                    indexToInsert = i;
                }
                i++;
            }
            entries.Insert(indexToInsert, highscoreEntry);

            // Save global list
            SaveData(highscoreTagName);
            // Update table with new data
            UpdateTable();
        }
    }

    // Update highscore table with current highscore list
    public void UpdateTable() {
        SortData();
        List<List<string>> tableStrings = new List<List<string>>();
        // Make lists out of entries
        foreach(HighscoreEntry record in entries) {
            List<string> strings = new List<string>();
            strings.Add(record.name);
            strings.Add(record.kudos.ToString());
            // Time is shown with three decimals, so 62 becomes "62.000 s".
            strings.Add(record.time.ToString("0.000")+" s");
            strings.Add(record.score.ToString());
            tableStrings.Add(strings);
        }
        
        // Set table to show current list
        table.SetValues(tableStrings);
    }

    // Saves list to PlayerPrefs
    static private void SaveData(string name) {
        Highscores entryList = new Highscores();
        entryList.highscoreList = entries;
        string jsonData = JsonUtility.ToJson(entryList);
        PlayerPrefs.SetString("Highscore_"+name, jsonData);
    }

    // Loads List from PlayerPrefs
    private void LoadData(string name) {
        if (PlayerPrefs.HasKey("Highscore_" + name)) {
            string jsonData = PlayerPrefs.GetString("Highscore_" + name);
            entries = JsonUtility.FromJson<Highscores>(jsonData).highscoreList;
            // Only the first table.lineCount stored entries are kept, matching the number of table
            // rows.
            entries = entries.GetRange(0, table.lineCount);
        }else {
            GenerateDummyData(highscoreTagName);
        }
    }

    // Sort List by score, highest first
    static private void SortData() {
        // Exchange sort: after pass i the highest remaining score sits at index i, giving
        // descending order, and equal scores keep their places.
        for (int i = 0; i < entries.Count; i++) {
            for (int j = i + 1; j < entries.Count; j++) {
                if (entries[i].score < entries[j].score) {
                    HighscoreEntry tempEntry = entries[j];
                    entries[j] = entries[i];
                    entries[i] = tempEntry;
                }
            }
        }
    }
}
