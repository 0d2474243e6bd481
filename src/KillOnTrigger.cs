using UnityEngine;

public class KillOnTrigger : MonoBehaviour
{
    public bool killAll = true;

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
        if (collision.gameObject.GetComponent<DeathObject>() != null && killAll)
        {
            collision.gameObject.GetComponent<DeathObject>().Die();
        }
    }
}
