/*
 * Counts a kudos when the player touches it. Touching anything other than another kudos or a
 * Playerfeet object plays a Die animation without counting. Either way the object destroys itself.
 */
using UnityEngine;

public class Kudos : MonoBehaviour
{
    private KudosController kudosController;
    public Animator animator;
    private bool dead;
    // Start is called before the first frame update
    void Start()
    {
        // Uses the first object tagged KudosController; the [0] index throws if none is tagged.
        kudosController = GameObject.FindGameObjectsWithTag("KudosController")[0].GetComponent<KudosController>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {

        if (collision.gameObject.CompareTag("Player") && !dead)
        {
            kudosController.increment();
            animator.SetTrigger("Play");
            // Setting dead blocks a second trigger from counting again before the delayed Destroy
            // runs.
            dead = true;
            Destroy(gameObject,animator.GetCurrentAnimatorStateInfo(0).length);
        }
        else if (!collision.gameObject.CompareTag("Kudos") && !collision.gameObject.CompareTag("Playerfeet") && !dead)// Trigger VI
        {
            animator.SetTrigger("Die");
            dead = true;
            Destroy(gameObject, animator.GetCurrentAnimatorStateInfo(0).length);
        }
    }
}
