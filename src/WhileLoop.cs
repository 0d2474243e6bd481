/*
 * Moves a player between two mask objects: Collided(true) places the player just past the entry
 * mask, and Collided(false) places it just before the exit mask.
 */
using UnityEngine;

public class WhileLoop : MonoBehaviour
{
    public GameObject player;
    public Collider2D entryCollider;
    public Collider2D loopCollider;
    public Collider2D exitCollider;

    public GameObject entryMask;
    public GameObject exitMask;
    public BoxCollider2D entryMaskCollider;
    public BoxCollider2D exitMaskCollider;

    bool lockedPlayer;

    bool insideEntry;
    bool insideLoop;
    bool insideExit;

    bool loopRunninng = true;
    // Start is called before the first frame update
    void Start()
    {
        // These assignments replace whatever was set in the two collider fields with the masks'
        // own BoxCollider2D components.
        entryMaskCollider = entryMask.GetComponent<BoxCollider2D>();
        exitMaskCollider = exitMask.GetComponent<BoxCollider2D>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Any trigger that enters this object, whatever it is, turns the entry collider on and the
        // loop collider off.
        entryCollider.enabled = true;
        loopCollider.enabled = false;
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        float posX = collision.transform.position.x;
        
    }

    void EnteredLoop()
    {
        entryMask.SetActive(true);
    }

    public void Collided(bool exit)
    {
        if (exit)
        {
            TouchedExit();
            return;
        }

        TouchedEntry();
    }

    void TouchedEntry()
    {
        // The offset is the player's world width plus 0.1 along the mask's right axis, so a player
        // of scale 1 lands 1.1 units behind the exit mask.
        player.transform.position = exitMask.transform.position - exitMask.transform.right * (player.transform.lossyScale.x + 0.1f);
    }

    void TouchedExit()
    {
        player.transform.position = entryMask.transform.position + entryMask.transform.right * (player.transform.lossyScale.x + 0.1f);
    }
}
