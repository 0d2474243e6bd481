/*
 * Turns a walk-through section into a loop the player crosses repeatedly. Once the player enters
 * the trigger, each frame compares the player's x with the input and exit masks. Passing the exit
 * moves the iteration forward and sends the player back to the input side. Passing the input moves
 * it back and sends the player to the exit side. Every change shows the matching level on both
 * LevelSwitchers and the matching count sprite.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ForLoop : MonoBehaviour {

    public LevelSwitcher bigCase;
    public LevelSwitcher smallCase;

    public GameObject inputMask;
    public GameObject exitMask;

    public SpriteRenderer iterationCountRenderer;

    public List<Sprite> iterationCountSprites;

    private int iteration;

    private GameObject player;
    private bool inLoop;

    // Start is called before the first frame update
    void Start () {

    }

    // Update is called once per frame
    void Update () {
        if (inLoop) { 
            Rigidbody2D rb = player.GetComponent<Rigidbody2D> ();

            if (rb.position.x > exitMask.transform.position.x) {
                LeaveRight ();
            }

            if (rb.position.x < inputMask.transform.position.x)
                LeaveLeft ();
        }
    }

    /// <summary>
    /// The index i goes from 0 to bigCase.count - 1, so iterationCountSprites needs at least that
    /// many sprites.
    /// </summary>
    void SwitchLoop (int i) {

        bigCase.ShowLevel (i);
        smallCase.ShowLevel (i);
        iterationCountRenderer.sprite = iterationCountSprites[i];
    }

    void LeaveRight () {

        // Continue loop if not reached end
        if (iteration < bigCase.count - 1) {
            // Placing the player 0.1 right of the input mask keeps the next Update from seeing the
            // player past the input, which would undo the step through LeaveLeft.
            inputMask.SetActive(true);
            Rigidbody2D rb = player.GetComponent<Rigidbody2D> ();
            rb.position = new Vector2 (inputMask.transform.position.x + 0.1f, rb.position.y);
            iteration += 1;

            SwitchLoop (iteration);
        }else{
            // On the last iteration no teleport happens, and the exit mask is switched off to let
            // the player leave.
            exitMask.SetActive(false);
        }

    }

    void LeaveLeft () {
        // Continue loop if not reached start
        if (iteration > 0) {
            exitMask.SetActive(true);
            Rigidbody2D rb = player.GetComponent<Rigidbody2D> ();
            rb.position = new Vector2 (exitMask.transform.position.x - 0.1f, rb.position.y);
            iteration -= 1;
            SwitchLoop (iteration);
        }else
            iteration = 0;    
    }

    private void OnTriggerEnter2D (Collider2D collision) {
        if (collision.gameObject.CompareTag ("Player")) {
            player = collision.gameObject;
            inLoop = true;
        }
    }
}
