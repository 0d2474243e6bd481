using UnityEngine;
using TMPro;

public class WinScreen : MonoBehaviour
{
    public TextMeshProUGUI scoreText;

    GameController controller;

    // Start is called before the first frame update
    void Start()
    {
        controller = GameObject.Find("GameController").GetComponent<GameController>();
        scoreText.text = controller.GetScore().ToString();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
