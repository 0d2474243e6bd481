using UnityEngine;

public class KudoCollector : MonoBehaviour
{
    public KudosController kudosController;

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
        if (collision.gameObject.CompareTag("Kudos"))
        {
            if (collision.gameObject.GetComponent<CollectCount>().Collect())
            {
                kudosController.increment();
            }
        }
    }
}
