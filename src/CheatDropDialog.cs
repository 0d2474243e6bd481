using TMPro;
using UnityEngine;

public class CheatDropDialog : MonoBehaviour
{
    public TextMeshProUGUI cheatName;
    public TextMeshProUGUI cheatTitle;
    public TextMeshProUGUI cheatDescription;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void SetCheat(Cheat cheat)
    {
        cheatName.text = cheat.name;
    }

    public void SetTitleAndDescription(string title, string description)
    {
        cheatTitle.text = title;
        cheatDescription.text = description;
    }
}
