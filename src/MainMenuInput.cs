using UnityEngine;

public class MainMenuInput : MonoBehaviour
{
    public float duration = 10f;

    // Start is called before the first frame update
    void Start()
    {
        CheatList.ActivateAll(false);
    }

    // Update is called once per frame
    void Update()
    {
        duration -= Time.unscaledDeltaTime;

        if (Input.GetMouseButtonDown(0) || Input.anyKey || duration <= 0f)
        {
            GameObject.Find("SceneManager").GetComponent<SceneTransitions>().ExitScene("GameMenu");
        }

        if(Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }
    }
}
