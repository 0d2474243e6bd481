using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HighscoreController : MonoBehaviour
{

    public GameObject templateRow;
    public float offsetX;
    public float offsetY;
    public float spacing;
    public int lineCount = 10;

    private List<HighscoreEntry> entryList;
    private List<GameObject> rowObjectList; // Objects for updating on screen

    // Start is called before the first frame update
    void Start(){
        templateRow.SetActive(false);
        CreateRowObjects();
        LoadList();
    }

    // Create one row object per line from the template
    void CreateRowObjects() {
        rowObjectList = new List<GameObject>();
        for (int i = 0; i < lineCount; i++) {
            GameObject clone = Instantiate(templateRow, this.transform);
            clone.transform.localPosition = new Vector3(offsetX, offsetY + (i * spacing), 0);
            clone.transform.parent = this.transform;
            clone.SetActive(true);
            rowObjectList.Add(clone);
        }
    }

    // Update is called once per frame
    void Update(){
        int i = 0;
        foreach (HighscoreEntry entry in entryList) {
            entry.rowObject = rowObjectList[i];
            entry.SetStrings();
            entry.rowObject.transform.localPosition = new Vector3(offsetX, offsetY + (i * spacing), 0);
            i++;
        }
    }

    // Checks whether the score beats the last entry
    public bool EvaluateScore(int kudos, float time) {
        return new HighscoreEntry("", kudos, time, null).score > entryList[lineCount - 1].score;
    }

    // Add new highscore if gathered most points, and save to list
    public void AddScore (string name, int kudos, float time) {

        if(EvaluateScore(kudos, time)) {
            HighscoreEntry entry = new HighscoreEntry(name, kudos, time, null);
            int i = 0;
            foreach (HighscoreEntry check in entryList) {
                if (entry.score > check.score) {
                    i = entryList.IndexOf(check);
                    break;
                }
            }
            entryList.Insert(i, entry);

            // Remove the overflowing element past lineCount from the list. Data should be dumped.
            entryList.RemoveRange(lineCount, 1);

            SaveList();
        }
    }

    // Save list to PlayerPrefs (Json)
    public void SaveList() {
        HighscoreList list = new HighscoreList();
        list.entryList = entryList;
        string jsonString = JsonUtility.ToJson(list);
        PlayerPrefs.SetString("Highscorelist", jsonString);
        
    }

    // Load list from PlayerPrefs (Json)
    public void LoadList() {
        if (PlayerPrefs.HasKey("Highscorelist")) {
            string jsonString = PlayerPrefs.GetString("Highscorelist");
            entryList = JsonUtility.FromJson<HighscoreList>(jsonString).entryList;
            ApplyObjectsFromList();
        }else {
            GenerateList();
        }
    }

    // Apply row objects to the loaded entries (Only for start)
    void ApplyObjectsFromList() {
        for (int i  = 0; i < lineCount; i++) {
            entryList[i].rowObject = rowObjectList[i];
        }
    }


    // Generate random Highscore list with lineCount lines
    void GenerateList() {
        entryList = new List<HighscoreEntry>();
        for(int i = 0; i < lineCount; i++) {
            HighscoreEntry entry = new HighscoreEntry("Playername "+i, Random.Range(0,50), Random.Range(0.5f,10), null);
            entryList.Add(entry);
        }
        entryList.Sort((a, b) => b.score.CompareTo(a.score)); // highest first
    }

    // Update row object positions
    void UpdateList() {
        // Only update object positions
        for (int i = 0; i < lineCount; i++) {
            entryList[i].rowObject.transform.position = new Vector3(offsetX, offsetY+(i*spacing), 0);
        }
    }

    [System.Serializable]
    private class HighscoreList {
        public List<HighscoreEntry> entryList;
    }

    [System.Serializable]
    private class HighscoreEntry {

        public string name;
        public int kudos;
        public float time;
        public int score;
        public GameObject rowObject;

        public HighscoreEntry(string name, int kudos, float time, GameObject rowObject) {
            this.name = name;
            this.kudos = kudos;
            this.time = time;
            this.score = Mathf.RoundToInt(kudos *100/time);
            this.rowObject = rowObject;
            if (rowObject != null) 
                SetStrings();
        }

        public void SetStrings() {
            for (int i = 0; i < 4; i++) {
                GameObject currentRowObject = rowObject.transform.GetChild(i).gameObject;
                if (i == 0)
                    currentRowObject.GetComponent<Text>().text = this.name;
                if (i == 1)
                    currentRowObject.GetComponent<Text>().text = this.kudos.ToString();
                if (i == 2)
                    currentRowObject.GetComponent<Text>().text = this.time.ToString();
                if (i == 3)
                    currentRowObject.GetComponent<Text>().text = this.score.ToString();
            }
        }

    }
}
