/*
 * A cheat entry in a list: ToggleCheat flips the cheat stored under this object's name in
 * CheatList and asks the parent CheatHelpList to refresh. Two entry names act on all cheats at
 * once and briefly tint panelImage with the list's active colour.
 */
using UnityEngine;
using UnityEngine.UI;

public class UnlockedCheat : MonoBehaviour
{
    public string cheatName = "";

    public float delay = 0.5f;

    CheatHelpList cheatList;

    public Image panelImage;
    Image image;
    // Start is called before the first frame update
    void Start()
    {
        // An empty cheatName falls back to the object's name.
        if(cheatName == "")
        {
            cheatName = gameObject.name;
        }
        cheatList = GetComponentInParent<CheatHelpList>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void ToggleCheat()
    {
        // Names are compared after CheatList.TrimName. After either all-cheats action, the entry's
        // own cheat is still toggled below.
        if(CheatList.TrimName(cheatName) == "supersecretprivatespecialstuff=true")
        {
            ActivateAllCheats();
        }
        else if (CheatList.TrimName(cheatName) == "resetcheats")
        {
            ResetCheats();
        }

        bool cheatActive = !CheatList.GetCheatValue(name);

        CheatList.ActivateCheat(gameObject.name, cheatActive);

        cheatList.SetElementsStatus();
    }

    void ActivateAllCheats()
    {
        CheatList.ActivateAll(true);
        ShowCheatMessage("SuperSecretPrivateSpecialStuff=true", "Activated ALL Cheats!", true);
    }

    void ResetCheats()
    {
        CheatList.ActivateAll(false);
        ShowCheatMessage("ResetCheats", "Deactivated ALL Cheats!", true);
    }

    void ShowCheatMessage(string cheatname, string cheatDescription, bool cheatActive)
    {
        panelImage.color = cheatList.activeColor;

        // The colour returns to inactiveColor delay seconds later.
        Invoke("ResetColor", delay);
    }

    void ResetColor()
    {
        panelImage.color = cheatList.inactiveColor;
    }
}
