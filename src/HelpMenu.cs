/*
 * Switches a help screen between a controls page and a cheats page, showing controls first and
 * keeping the cursor inside the window. ReturnToMenu asks the SceneTransitions on the object named
 * "SceneManager" to exit to "GameMenu".
 */
using System.Collections.Generic;
using UnityEngine;

public class HelpMenu : MonoBehaviour {
    public GameObject controlsPage;
    public GameObject cheatsPage;

    List<GameObject> Buttons;

    // Start is called before the first frame update
    void Start () {
        OnControlsPageButton();
        Cursor.lockState = CursorLockMode.Confined;
    }

    // Update is called once per frame
    void Update () {

    }

    public void ReturnToMenu() {
        GameObject.Find("SceneManager").GetComponent < SceneTransitions>().ExitScene("GameMenu");
    }

    public void OnCheatPageButton () {
        controlsPage.SetActive(false);
        cheatsPage.SetActive (true);
    }

    public void OnControlsPageButton () {
        controlsPage.SetActive (true);
        cheatsPage.SetActive (false);
    }
}
