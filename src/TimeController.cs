using UnityEngine;
using UnityEngine.UI;

public class TimeController : MonoBehaviour
{
    public Text timeText;
    public float currTime;

    [HideInInspector]
    public bool stopCounting;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (!stopCounting)
        {
            currTime = Time.timeSinceLevelLoad;
            timeText.text = currTime.ToString("F2") + "s";
        }
    }
}
