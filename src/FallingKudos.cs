using UnityEngine;

public class FallingKudos : RainDrop {
    public Animator animator;

    // Start is called before the first frame update
    void Start () {
        controller = GameObject.FindGameObjectsWithTag ("KudosController") [0].GetComponent<KudosController> ();
    }

    // Update is called once per frame
    void Update () {

    }

    private void OnTriggerEnter2D (Collider2D collision) {
        if (collision.gameObject.CompareTag ("Player")) {
            // Collect Kudos
            controller.increment();
            animator.SetTrigger("Play");
            // Make Kudos float upwards
            GetComponent<Rigidbody2D>().gravityScale=-2f;
            // Calculate lifetime
            Invoke("Died", animator.GetCurrentAnimatorStateInfo(0).length);
            // Reset falling pattern for a x,y position
            coinRain.DropCollected ();
            dead = true;
        }else if (collision.isTrigger == false && !collision.CompareTag ("CoinRain") && !collision.CompareTag ("Kudos") && !collision.gameObject.CompareTag ("Playerfeet")) {
            // Kudos hit an obstacle
            dead = true;
            Died();
        }
    }

    private void Died() {
        // Hand the drop back to the rain
        coinRain.KillDrop (gameObject);
    }

}
