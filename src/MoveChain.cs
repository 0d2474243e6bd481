using UnityEngine;

public class MoveChain : MonoBehaviour
{
    public GameObject anker;

    public float maxAngle = 90f;
    public float speed = 1f;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        float angle = Mathf.Sin(Time.time * speed) * maxAngle;
        anker.transform.rotation = Quaternion.AngleAxis(angle, anker.transform.forward) * transform.rotation;
    }
}
