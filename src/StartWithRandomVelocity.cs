using UnityEngine;

public class StartWithRandomVelocity : MonoBehaviour
{
    public float speed;
    [Range(0f, 100f)]
    public float variation;
    // Start is called before the first frame update
    void Start()
    {
        float angle = Random.Range(0f, 2f * Mathf.PI);
        Vector2 randUnitCircle = new Vector2(Mathf.Sin(angle), Mathf.Cos(angle));
        GetComponent<Rigidbody2D>().velocity = randUnitCircle*speed * (1f - Random.Range(0, variation/100f));
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
