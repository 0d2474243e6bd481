using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class LevelList : MonoBehaviour
{
    public GameObject templateButton;
    public Sprite whiteSprite, greySprite; // stripes program
    public List<string> sceneNames; // names of the scenes in order
    public List<string> displayNames; // names vor on the buttons
    public float distance = 0.23f; // space between buttons
    List<GameObject> buttons; // list of spawned buttons
    SceneTransitions transitions;
    // Start is called before the first frame update
    void Start()
    {
        transitions = GameObject.Find("SceneManager").GetComponent<SceneTransitions>();
        CreateButtons();
    }

    /// <summary>
    /// Exits to scene that matches name
    /// </summary>
    /// <param name="name"></param>
    public void ButtonClick(string name)
    {
        if (name != "")
            transitions.ExitScene(name);
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Spawns the buttons
    /// </summary>
    public void CreateButtons()
    {
        if (buttons == null) buttons = new List<GameObject>();
        foreach (GameObject button in buttons)
        {
            Destroy(button);
        }
        buttons.Clear();
        int counter = 0;
        bool changeColor = false;
        foreach (string name in sceneNames)
        {
            // create temp button
            GameObject newButton = Instantiate(templateButton,transform);
            newButton.transform.position = templateButton.transform.position + new Vector3(0,-counter*distance,0);
            newButton.SetActive(true);

            // adds the button click method to button with the right string as parameter
            newButton.GetComponent<Button>().onClick.AddListener(() => { ButtonClick(name); });

            // sets name of the button
            newButton.GetComponent<Button>().GetComponentInChildren<TextMeshProUGUI>().text = displayNames[counter];

            // gives it the right color
            if (changeColor)
            {
                newButton.GetComponent<Image>().sprite = greySprite;
            }else
            {
                newButton.GetComponent<Image>().sprite = whiteSprite;
            }

            // adds new button to list of ms
            buttons.Add(newButton);

            // update loop variables
            counter++;
            changeColor = !changeColor;
        }
    }
}
