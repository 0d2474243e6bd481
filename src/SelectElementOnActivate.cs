using UnityEngine;
using UnityEngine.Events;

public class SelectElementOnActivate : MonoBehaviour
{
    bool selected;
    public float delay = 2f;
    float delayTime;

    // Start is called before the first frame update
    void Start()
    {
        delayTime = delay;
    }

    // Update is called once per frame
    void Update()
    {
        delayTime -= Time.unscaledDeltaTime;

        if(delayTime <= 0f && !selected)
        {
            GetComponent<TMPro.TMP_InputField>().ActivateInputField();
            selected = true;
        }
    }
}
