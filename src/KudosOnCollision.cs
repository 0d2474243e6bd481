using UnityEngine;

public class KudosOnCollision : MonoBehaviour
{
    public string colliderName = "Player";

    public KudosController controller;
    public int amount = 1;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.name == colliderName)
        {
            controller.addKudos(amount);
        }
    }
}
