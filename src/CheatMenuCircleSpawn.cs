/*
 * A cheat console that keeps each cheat's state in PlayerPrefs, keyed by the lowercase cheat name,
 * instead of using CheatList. Start trims and lowercases allowedCheats and creates a 0 entry for
 * each missing key. On Return, Update submits the field. Known names toggle between 1 and 0, and
 * two command codes set every cheat to 1 or to 0. Each result spawns a message at a random point
 * on a circle of radius spawnRadius.
 */
using System.Collections.Generic;
using UnityEngine;

public class CheatMenuCircleSpawn : MonoBehaviour
{
    public List<string> allowedCheats;
    /// <summary>
    /// Descriptions are matched to allowedCheats by index, so both lists must have the same length
    /// and order.
    /// </summary>
    public List<string> cheatDescriptions;
    public string currentCheatMessage;
    public GameObject cheatMessageTemplate;
    public float spawnRadius;

    private TMPro.TMP_InputField inputField;
    private bool selected;
    // Start is called before the first frame update
    void Start()
    {
        inputField = GetComponentInChildren<TMPro.TMP_InputField>();

        for (int i = 0; i < allowedCheats.Count; i++)
        {
            string temp = allowedCheats[i];
            // Names are stored trimmed and lowercase so that Contains and IndexOf match the input
            // normalized in NewCheat.
            allowedCheats[i] = temp.Trim().ToLower();
            ValidateCheat(temp.Trim().ToLower());
        }    
    }

    void Update()
    {
        if (inputField.text != "")
        {
            if (Input.GetKeyDown(KeyCode.Return))
            {
                NewCheat(inputField.text);
                inputField.text = "";
            }
        }
    }

    public void NewCheat(string cheatstring)
    {
        // Input gets the same normalization as allowedCheats, so "ResetCheats " matches
        // "resetcheats".
        cheatstring = cheatstring.Trim().ToLower();
        if (cheatstring == "resetcheats")
        {
            ResetCheats();
            return;
        }

        if (cheatstring == "supersecretprivatespecialstuff=true")
        {
            ActivateAllCheats();
            return;
        }

        if (allowedCheats.Contains(cheatstring))
        {
            ToggleCheat(cheatstring);
            return;
        }

        InstantiateMessageObject("The Cheat '"+cheatstring+"' does not exist. Try something else, or send me an E-Mail to developer@mail.example.");
    }
    
    private void ActivateAllCheats()
    {
        foreach (string allowed in allowedCheats)
        {
            PlayerPrefs.SetInt(allowed, 1);
        }

        ShowCheatMessage("SuperSecretPrivateSpecialStuff=true", "Activated ALL Cheats!", true);
    }

    private void ResetCheats()
    {
        foreach (string allowed in allowedCheats)
        {
            // Making sure each key exists first is redundant here, because the next line writes it
            // anyway.
            ValidateCheat(allowed);
            PlayerPrefs.SetInt(allowed, 0);
        }
        ShowCheatMessage("ResetCheats", "Deactivated ALL Cheats!", true);
    }

    void ToggleCheat(string cheatstring)
    {
        // GetInt returns 0 for a missing key, so a cheat with no saved state counts as off and
        // turns on.
        if (PlayerPrefs.GetInt(cheatstring) == 0)
        {
            PlayerPrefs.SetInt(cheatstring, 1);
        } else
        {
            PlayerPrefs.SetInt(cheatstring, 0);
        }

        ShowCheatMessage (cheatstring, cheatDescriptions[allowedCheats.IndexOf(cheatstring)], PlayerPrefs.GetInt(cheatstring) == 1);
    }

    private void ShowCheatMessage(string cheatstring, string message, bool activated)
    {
        string textbatch = "";
        if (activated)
        {
            textbatch += "Activated";
        } else
        {
            textbatch += "Deactivated";
        }
        
        textbatch += " Cheat: " + cheatstring + "\n" + message;
        InstantiateMessageObject(textbatch);
    }

    void InstantiateMessageObject(string text)
    {

        GameObject obj = Instantiate(cheatMessageTemplate);
        // A random whole-degree angle about this object's forward axis rotates (spawnRadius, 0,
        // 0). For radius 2 at 90 degrees around z, this gives (0, 2, 0).
        Vector3 dir = Quaternion.AngleAxis(Random.Range(0, 360), transform.forward) * new Vector3(spawnRadius, 0, 0);
        // The result is used as an absolute position, so the circle is centered on the world
        // origin.
        obj.transform.position = dir;
        obj.SetActive(true);
        obj.GetComponentInChildren<TMPro.TextMeshProUGUI>().text = text;
    }

    void ValidateCheat(string cheatstring)
    {
        // Only missing keys are written, so states that were already saved survive Start.
        if (!PlayerPrefs.HasKey(cheatstring))
        {
            PlayerPrefs.SetInt(cheatstring, 0);
        }
    }
}
