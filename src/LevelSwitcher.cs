/*
 * Instantiates every level prefab once at the switcher's position and rotation, keeps the copies
 * hidden, and shows one at a time. SwitchThrough steps to the next level and wraps to the first
 * after the last.
 */
using System.Collections.Generic;
using UnityEngine;

public class LevelSwitcher : MonoBehaviour
{
    public GameObject[] levels;

    int currentLevelIndex;
    GameObject currentLevel;
    [HideInInspector]
    public float count;

    List<GameObject> loadedLevels;

    // Start is called before the first frame update
    void Start()
    {
        // LoadLevels must run first because it fills loadedLevels and leaves currentLevel on the
        // last instance. ShowLevel then deactivates that instance before activating level 0, so
        // levels needs at least one entry.
        LoadLevels();
        ShowLevel(0);
        count = levels.Length;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void LoadLevels()
    {
        loadedLevels = new List<GameObject>();
        foreach (GameObject level in levels)
        {
            currentLevel = Instantiate(level, transform.position, transform.rotation);
            currentLevel.SetActive(false);

            loadedLevels.Add(currentLevel);
        }
    }

    public void SwitchThrough()
    {
        currentLevelIndex++;
        // With three levels, index 2 steps to 3, which wraps to 0.
        if (currentLevelIndex >= levels.Length)
        {
            currentLevelIndex = 0;
        }
        ShowLevel(currentLevelIndex);
    }

    public void ShowLevel(int index)
    {
        currentLevel.SetActive(false);
        currentLevel = loadedLevels[index];
        currentLevel.SetActive(true);
    }
}
