/*
 * Fills a help panel that shows each cheat either as a locked entry or as an unlocked one, and
 * colors unlocked entries by whether the cheat is on. Children of lockedList and unlockedList are
 * paired by index. Both lists must therefore share the same order, and unlockedList needs at least
 * as many children as lockedList. Each locked child's name is used as the cheat key.
 */
using System.Collections.Generic;
using UnityEngine;

public class CheatHelpList : MonoBehaviour
{
    public GameObject lockedList;
    public GameObject unlockedList;
    public Color activeColor = Color.yellow;
    public Color inactiveColor = Color.blue;

    List<GameObject> lockedElements;
    List<GameObject> unlockedElements;

    // Start is called before the first frame update
    void Start()
    {
        SetElementsStatus();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void SetElementsStatus()
    {
        // The list is reloaded on each call, so calling this again after a change refreshes the
        // panel from saved state.
        CheatList.LoadList();
        GetElements();
        for (int i=0; i<lockedElements.Count; i++)
        {
            UnlockElement(i, CheatList.IsCheatUnlocked(lockedElements[i].name));
            // These three command entries get no on/off color.
            if (lockedElements[i].name != "resetcheats" &&
                lockedElements[i].name != "resethighscores" &&
                lockedElements[i].name != "supersecretprivatespecialstuff=true")
            {
                if (CheatList.GetCheatValue(lockedElements[i].name))
                {
                    // The first child's Image is the indicator that is tinted by the cheat's
                    // state.
                    unlockedElements[i].transform.GetChild(0).GetComponent<UnityEngine.UI.Image>().color = activeColor;
                } else
                {
                    unlockedElements[i].transform.GetChild(0).GetComponent<UnityEngine.UI.Image>().color = inactiveColor;
                }
            }
        }
    }

    void GetElements()
    {
        lockedElements = new List<GameObject>();
        unlockedElements = new List<GameObject>();
        for (int i = 0; i < lockedList.transform.childCount; i++)
        {
            lockedElements.Add(lockedList.transform.GetChild(i).gameObject);
        }
        for (int i = 0; i < unlockedList.transform.childCount; i++)
        {
            unlockedElements.Add(unlockedList.transform.GetChild(i).gameObject);
        }
    }

    void UnlockElement(int i, bool unlocked)
    {
        // Exactly one entry of each pair is visible.
        lockedElements[i].SetActive(!unlocked);
        unlockedElements[i].SetActive(unlocked);
    }
}
