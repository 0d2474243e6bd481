/*
 * Removes objects that fall too far below the camera and, optionally, objects whose lifetime has
 * run out. A Player-tagged object is reported to PlayerMovement.PlayerDie. A KillObject-tagged one
 * gets DoDie on whichever of KillObject or KillWorm it has, and anything else is destroyed. The
 * camera and controller are found by object name in Start.
 */
using UnityEngine;
using UnityEngine.Events;

public class DeathController : MonoBehaviour
{
    // events
    [HideInInspector] public UnityEvent dieEvent; //invoked when player dies


    /// <summary>
    /// Offset from the camera's y: with the camera at y 2 and a limit of -3, the check fires once y
    /// is at or below -1.
    /// </summary>
    public float bottomLimit = -3;              // how far below the camera the object needs to be before destroying
    public float timeToLife = -1;               // remaining live-time of the object, used when timeLimit is set
    private GameController controller;          // main scene controller
    private PlayerMovement playerMovement;      // character movement script
    public bool timeLimit = false;              // if the object has a limited live time
    // Start is called before the first frame update
    void Start()
    {
        dieEvent = new UnityEvent();
        mainCamera = GameObject.Find("Main Camera");
        playerMovement = GetComponent<PlayerMovement>();
        controller = GameObject.Find("GameController").GetComponent<GameController>();
    }
    GameObject mainCamera;

    // Update is called once per frame
    void Update()
    {
        // check if object went below bottomlimit that was set in the editor
        // character is allowed to die
        if (transform.position.y <= mainCamera.transform.position.y + bottomLimit
            && CompareTag("Player"))
        {
            // Runs on every frame the player stays below the limit.
            PlayerDied();
        }
        else if (transform.position.y <= mainCamera.transform.position.y + bottomLimit
            && CompareTag("KillObject"))
        {
            if (GetComponent<KillObject>() != null)
                GetComponent<KillObject>().DoDie();
            if (GetComponent<KillWorm>() != null)
                GetComponent<KillWorm>().DoDie();
        }
        else if (transform.position.y <= mainCamera.transform.position.y + bottomLimit)
        {
            Destroy(gameObject);
        }

        if (timeLimit)
        {
            // With timeLimit set and the default -1, the object is destroyed on its first frame.
            timeToLife -= Time.deltaTime;   // character is allowed to live until time runs out
            if (timeToLife <= 0)
            {
                Destroy(gameObject);
            }
        }
    }

    void PlayerDied()
    {
        playerMovement.PlayerDie();
    }

}
