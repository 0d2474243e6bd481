/*
 * Tracks whether the player is left of, right of or inside this sprite's area. When the player
 * moves from outside into the middle, it locks the loop by making the entry and exit colliders
 * solid. The lock fires once while armed is true; UnlockLoop makes the colliders triggers again
 * but leaves armed false.
 */
using UnityEngine;

public class WhileLoopController : MonoBehaviour
{
    [Header("Lock")]
    public bool armed = true;
    public GameObject player;

    [Header("Colliders")]
    public BoxCollider2D entry;
    public BoxCollider2D exit;
    public BoxCollider2D floor;
    public BoxCollider2D roof;

    public BoxCollider2D trigger;

    bool playerInside;

    SpriteRenderer sprite;

    string playerPos;

    // Start is called before the first frame update
    void Start()
    {
        sprite = GetComponent<SpriteRenderer>();
    }

    // Update is called once per frame
    void Update()
    {
        // The position is classified only while the player is vertically within the sprite;
        // otherwise playerPos keeps its last value. playerPos starts null, so the first
        // classification causes no transition.
        if (isPlayerOnHeight())
        {
            var lastPos = playerPos;

            if (isPlayerRight())
            {
                playerPos = "right";
            }
            else if (isPlayerLeft())
            {
                playerPos = "left";
            }
            else
            {
                playerPos = "middle";
            }

            if(lastPos == "middle" && playerPos == "left")
            {
                LeaveLeft();
            }

            if(lastPos == "middle" && playerPos == "right")
            {
                LeaveRight();
            }

            if (lastPos == "left" && playerPos == "middle")
            {
                EnterLeft();
            }

            if (lastPos == "right" && playerPos == "middle")
            {
                EnterRight();
            }
        }
        
    }

    bool isPlayerRight()
    {
        // Right means fully past the right edge: with sprite width 4 and player scale 1, the
        // player must be at least 2.5 to the right of the centre.
        return player.transform.position.x - transform.position.x >= (sprite.size.x / 2f + player.transform.lossyScale.x / 2f);
    }
    bool isPlayerLeft()
    {
        return player.transform.position.x - transform.position.x <= -(sprite.size.x / 2f + player.transform.lossyScale.x / 2f);
    }

    bool isPlayerOnHeight()
    {
        // The player must fit inside the height: with height 4 and scale 1, within 1.5 of the
        // centre.
        return Mathf.Abs(player.transform.position.y - transform.position.y) <= (sprite.size.y / 2f - player.transform.lossyScale.y/2f);
    }

    void EnterRight()
    {
        Invoke("LockLoop", 0.1f);
    }

    void EnterLeft()
    {
        Invoke("LockLoop", 0.1f);
    }

    void LeaveRight()
    {
    }

    void LeaveLeft()
    {
    }

    void LockLoop()
    {
        // This is checked 0.1 s after entering, so a player who has already left again does not
        // lock the loop.
        if(!isPlayerLeft() && !isPlayerRight() && armed)
        {
            entry.isTrigger = false;
            exit.isTrigger = false;
            armed = false;
        }
    }
    public void UnlockLoop()
    {
        entry.isTrigger = true;
        exit.isTrigger = true;

    }
}
