/*
 * Menu handlers: Escape or QuitApp closes the application, and the help and tutorial buttons ask
 * the SceneTransitions on the object named SceneManager to leave for the named scene. That
 * component is looked up in Start, so the buttons work only after Start has run.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;
using UnityEngine.EventSystems;

public class StartMenu : MonoBehaviour
{
    SceneTransitions transitions;

    EventSystem eventSystem;
    // Start is called before the first frame update
    void Start()
    {
        transitions = GameObject.Find("SceneManager").GetComponent<SceneTransitions>();
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            QuitApp();
        }
    }

    public void DisableSelection()
    {
    }

    public void HelpButtonPressed()
    {
        transitions.ExitScene("HelpMenu");
    }

    public void TutorialButtonPressed()
    {
        transitions.ExitScene("Tutorial");
    }

    public void QuitApp()
    {
        Application.Quit();
    }
}
