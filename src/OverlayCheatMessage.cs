using UnityEngine;
using TMPro;

public class OverlayCheatMessage : MonoBehaviour
{
    public GameObject canvas;
    public CheatMenu cheatMenu;
    public TextMeshProUGUI description;
    public float lifetime = 5f;
    // Start is called before the first frame update
    void Start()
    {
        canvas.SetActive(true);
        description.text = cheatMenu.currentCheatMessage;
        GetComponent<Animator>().SetTrigger("Enter");
    }

    // Update is called once per frame
    void Update()
    {
        lifetime -= Time.unscaledDeltaTime;
        if (lifetime <= 0)
        {
            GetComponent<Animator>().SetTrigger("Exit");
        }
    }
}
