/*
 * Builds lineCount rows from templateRow under table, spaced vertically, and writes text into each
 * row's first four children through TextMeshPro. Start makes random demo rows, which fill any row
 * the data passed to SetValues does not cover. Update reapplies row positions every frame, so
 * changes to offsetX, offsetY or spacing show at once.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class HighscoreTable : MonoBehaviour
{
    public GameObject templateRow;
    public List<GameObject> rowObjects;
    public float offsetX;
    public float offsetY;
    public float spacing;
    public int lineCount = 10;
    List<List<string>> demoStrings;
    public GameObject table;

    // Start is called before the first frame update
    void Start(){
        demoStrings = new List<List<string>>();
        CreateDemoStrings();
        CreateRowObjects();
    }

    // Update is called once per frame
    void Update() {
        UpdateRows();
    }

    void CreateDemoStrings() {
        demoStrings = new List<List<string>>();
        for(int i = 0; i < lineCount; i++) {
            List<string> record = new List<string>(4);
            record.Add ("Playername " + i);
            record.Add (Random.Range (0, 50).ToString());
            record.Add (Random.Range(0.5f, 10).ToString());
            record.Add(Random.Range(0, 10000).ToString());
            demoStrings.Add(record);
        }
    }

    void UpdateRows() {
        int i = 0;
        foreach (GameObject row in rowObjects) {
            row.transform.localPosition = new Vector3(offsetX, offsetY + (i * spacing), 0);
            i++;
        }
    }

    public void CreateRowObjects() {
        // Instanciate table lines
        rowObjects = new List<GameObject>();
        for (int i = 0; i < lineCount; i++) {
            GameObject clone = Instantiate(templateRow, table.transform);
            // Row i sits at y = offsetY + i * spacing. For example, offsetY 100 and spacing -30
            // put row 2 at 40, stacking the rows downward.
            clone.transform.localPosition = new Vector3(offsetX, offsetY + (i * spacing), 0);
            clone.SetActive(true);
            rowObjects.Add(clone);
        }
    }

    // Get List of Rows, already instanciated
    public List<GameObject> GetRows() {
        return rowObjects;
    }

    // Assign list of List of strings for each column, i list of 4 strings. 
    public void SetValues(List<List<string>> strings) {
        // An empty list leaves every row as it was. Otherwise row i takes strings[i] when present
        // and demoStrings[i] when not. Each inner list needs at least four strings, and Start must
        // have built demoStrings first.
        if (strings.Count > 0) {
            int i = 0;
            foreach (GameObject rowObject in rowObjects) {
                if (strings.Count > i) {
                    for (int j = 0; j < 4; j++) {
                        rowObject.transform.GetChild(j).gameObject.GetComponent<TextMeshProUGUI>().text = strings[i][j];
                    }
                }else {
                    for (int j = 0; j < 4; j++) {
                        rowObject.transform.GetChild(j).gameObject.GetComponent<TextMeshProUGUI>().text = demoStrings[i][j];
                    }
                }
                i++;
            }
        }
    }

}
