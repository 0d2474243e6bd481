using UnityEngine;

public class MyTime : MonoBehaviour
{
    float lastAbsoluteTime;
    // Start is called before the first frame update
    void Start()
    {
        lastAbsoluteTime = Time.unscaledTime;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
