using UnityEngine;
using UnityEngine.UI;

public class TriggerButtonOnKey : MonoBehaviour
{
    public KeyCode key = KeyCode.Return;
    public Button button;

    // Start is called before the first frame update
    void Start()
    {
        if(button == null)
        {
            button = GetComponent<Button>();
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(key))
        {
            GameObject.Find("EventSystem").GetComponent<UnityEngine.EventSystems.EventSystem>().SetSelectedGameObject(button.gameObject);
            button.onClick.Invoke();
        }
    }
}
