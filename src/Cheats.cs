using UnityEngine;

public class Cheats : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public static bool CheatActive(string cheatString)
    {
        int cheat = PlayerPrefs.GetInt(cheatString);
        return cheat == 1;
    }
}
