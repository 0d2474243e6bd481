/*
 * Ends the level when the object named "Player" first enters the goal trigger: it shows the goal
 * particles and calls Won on the player's PlayerMovement. firstTouch makes later entries do
 * nothing.
 */
using UnityEngine;
using UnityEngine.Events;

public class GoalController : MonoBehaviour
{
    [HideInInspector] public GameController controller;
    public GameObject particles; // particles to activate when character reached the goal
    private bool firstTouch = false;
    // Start is called before the first frame update
    void Start()
    {
        controller = GameObject.Find("GameController").GetComponent<GameController>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.gameObject.name == "Player" && !firstTouch)
        {
            particles.SetActive(true);
            collision.gameObject.GetComponent<PlayerMovement>().Won();
            firstTouch = true;
        }
    }
}
