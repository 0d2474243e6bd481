/*
 * Copies the shown TextMeshPro text to the system clipboard through a temporary TextEditor's
 * select-all and copy. When textMesh is unset, it copies the text field instead. It also clears
 * the UI selection at Start and on each left click, so no UI element keeps focus.
 */
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;

public class CopyTextToClipboard : MonoBehaviour
{
    public string text = "developer@mail.example";
    public TextMeshProUGUI textMesh;
    EventSystem eventSystem;

    // Start is called before the first frame update
    void Start()
    {
        // The scene needs an object named EventSystem.
        GameObject obj = GameObject.Find("EventSystem");
        eventSystem = obj.GetComponent<EventSystem>();
        eventSystem.SetSelectedGameObject(null);
    }

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            eventSystem.SetSelectedGameObject(null);
        }
    }


    public void CopyText()
    {

        TextEditor textEditor = new TextEditor();

        if (textMesh != null)
        {
            textEditor.text = textMesh.text;
        }
        else
        {
            textEditor.text = text;
        }
        textEditor.SelectAll();
        textEditor.Copy();
    }
}
