/*
 * Lets a moving object carry the player. It tracks its own velocity from the change in position at
 * each physics step. While a non-trigger player collider stays in its trigger, it tells that
 * player's CharacterController2D to move with it, and it tells the controller to stop on exit.
 */
using UnityEngine;

public class CatchPlayer : MonoBehaviour
{
    float landingDistance;
    GameObject player;
    [HideInInspector]
    public Vector3 velocity;
    Vector3 lastPos;

    // Start is called before the first frame update
    void Start()
    {
        velocity = new Vector2();
        lastPos = transform.position;
        velocity = (transform.position - lastPos) / Time.deltaTime;
    }

    private void FixedUpdate()
    {
        // Velocity is the displacement since the last physics step divided by the step length, so
        // a move of 0.1 in a 0.02 step gives 5.
        velocity = (transform.position - lastPos) / Time.fixedDeltaTime;
        lastPos = transform.position;
    }

    private void OnTriggerStay2D(Collider2D collision)
    {
        // The non-trigger check stops the player's own trigger colliders from attaching the
        // player.
        if (collision.gameObject.CompareTag("Player") && !collision.isTrigger)
        {

            landingDistance = collision.transform.position.y - transform.position.y;
            collision.gameObject.GetComponent<CharacterController2D>().MoveWithObject(this, true);
            player = collision.gameObject;

        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        // player is set only by a stay, so an exit that comes before any stay is ignored.
        if (collision.gameObject.CompareTag("Player") && player != null && !collision.isTrigger)
        {
            player.GetComponent<CharacterController2D>().MoveWithObject(this, false);
        }
    }

}
