/*
 * Reads cheat codes typed into a text field and applies them through the static CheatList. Start
 * hands the inspector list to CheatList. On Return, Update submits the field unless a
 * GameController exists and is paused, then clears the field and its focus. NewCheat handles four
 * command codes first, then toggles a known cheat or reports an unknown one. Each result spawns a
 * message object and leaves its text in currentCheatMessage for that object to read.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class CheatMenu : MonoBehaviour
{
    [HideInInspector]
    public string currentCheatMessage;

    /// <summary>
    /// This inspector list is the source of cheat definitions; it is given to CheatList at Start
    /// and again by lockcheats.
    /// </summary>
    [SerializeField] public List<Cheat> cheats;

    public GameObject cheatMessageTemplate;
    public GameObject mainCamera;

    private TMP_InputField inputField;
    private bool selected;
    EventSystem eventSystem;
    // Start is called before the first frame update
    void Start()
    {
        CheatList.SetCheats(cheats);
        // The scene needs an object named EventSystem with that component.
        eventSystem = GameObject.Find("EventSystem").GetComponent<EventSystem>();
        inputField = GetComponentInChildren<TMP_InputField>();
    }

    void Update()
    {
        // prevent focus after pressing button
        
        if (inputField.text != "")
        {
            if (Input.GetKeyDown(KeyCode.Return))
            {
                // With no GameController, as in menus, input is always accepted. In a level it is
                // ignored while paused, but the field is still cleared.
                if (GameObject.Find("GameController") != null ){
                    if (!GameObject.Find("GameController").GetComponent<GameController>().paused)
                    {
                        NewCheat(inputField.text);
                    }
                } else
                {
                    NewCheat(inputField.text);
                }
                
                inputField.text = "";
                // Clearing the selection drops focus, so later key presses do not type into the
                // field.
                eventSystem.SetSelectedGameObject(null);
            }
        }
        
        
    }

    public void NewCheat(string cheatstring)
    {
        // The literals below are matched against the name as returned by CheatList.TrimName.
        cheatstring = CheatList.TrimName(cheatstring);
        if (cheatstring == "resetcheats")
        {
            CheatList.ActivateCheat("resetcheats", true);
            ResetCheats();
            return;
        }

        if (cheatstring == "lockcheats")
        {
            // lockcheats puts the inspector list back into CheatList, saves it, and then switches
            // all cheats off.
            CheatList.cheats = cheats;
            CheatList.SaveList();
            CheatList.ActivateAll(false);
            ShowCheatMessage("LockCheats", "This cheat locks all cheats, you can unlock them by typing them from memory. Locking only affects them being displayed in help menu.", true);
            return;
        }

        if (cheatstring == "supersecretprivatespecialstuff=true")
        {
            CheatList.ActivateCheat("resetcheats", true);
            ActivateAllCheats();
            return;
        }

        if (cheatstring == "resethighscores")
        {
            CheatList.ActivateCheat("resetcheats", true);
            ResetHighscores();
            return;
        }

        // Any other known name flips its state; text that matches nothing produces an error
        // message.
        if (CheatList.Contains(cheatstring))
        {
            ToggleCheat(cheatstring);
            return;
        }

        InstantiateMessageObject("The Cheat '" + cheatstring + "' does not exist. Try something else, or send me an E-Mail to developer@mail.example.");
    }

    private void ResetHighscores()
    {
        for (var i = 0; i < SceneManager.sceneCountInBuildSettings; i++)
        {

            // Scene names come from the build-settings paths without folder or extension. Only
            // names containing Arcarde, Level or Tutorial get dummy highscores.
            var sceneName = System.IO.Path.GetFileNameWithoutExtension(UnityEngine.SceneManagement.SceneUtility.GetScenePathByBuildIndex(i));
            if (sceneName.Contains("Arcarde") || sceneName.Contains("Level") || sceneName.Contains("Tutorial"))
            {
                
                Highscore.GenerateDummyData(sceneName);

            }
        }
        ShowCheatMessage("ResetHighscores", "All Highscores have been set to dummy data.", true);
    }

    private void ActivateAllCheats()
    {
        CheatList.ActivateAll(true);
        ShowCheatMessage("SuperSecretPrivateSpecialStuff=true", "Activated ALL Cheats!", true);
    }

    private void ResetCheats()
    {
        CheatList.ActivateAll(false);
        ShowCheatMessage("ResetCheats", "Deactivated ALL Cheats!", true);
    }

    public void ResetCheatsSilently()
    {
        CheatList.ActivateAll(false);
    }

    void ToggleCheat(string cheatstring)
    {
        // The state is flipped and then read again, so the message reports the new state.
        CheatList.ActivateCheat(cheatstring, !CheatList.GetCheatValue(cheatstring));
        ShowCheatMessage(cheatstring, CheatList.GetDescription(cheatstring), CheatList.GetCheatValue(cheatstring));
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

        // For example, "Activated Cheat: name", a newline, and then the description.
        textbatch += " Cheat: " + cheatstring + "\n" + message;
        InstantiateMessageObject(textbatch);
    }

    void InstantiateMessageObject(string text)
    {

        GameObject obj;
        if (mainCamera != null)
        {
            // When a camera is assigned, the message is parented to it so it moves with the view.
            obj = Instantiate(cheatMessageTemplate, mainCamera.transform);
        }
        else
        {
            obj = Instantiate(cheatMessageTemplate);
        }

        obj.SetActive(true);
        // The spawned object's Start runs after this method returns, so the text set here is the
        // text CheatDisplaySlider picks up.
        currentCheatMessage = text;
    }

    static void ResetCheat(string cheatstring)
    {
        // Writes 0 under the cheat's own PlayerPrefs key.
        PlayerPrefs.SetInt(cheatstring, 0);
    }
}
