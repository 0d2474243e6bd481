using UnityEngine;

public class MaskCollider : MonoBehaviour
{
    public WhileLoop loop;
    public bool exit;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.name == "Player")
        {
            loop.Collided(this.exit);
        }
    }
}
