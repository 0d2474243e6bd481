/*
 * Moves a Rigidbody2D up and down between offsets yDown and yUp from its starting position, and
 * does so in the physics step. Each step adds a fixed slice of the range, sized so that the climb
 * takes about upTime seconds and the fall about downTime seconds.
 */
using System;
using UnityEngine;

public class Bouncer : MonoBehaviour
{
    public float yDown;
    public float yUp = 1f;
    public float upTime = 0.1f;
    public float downTime = 0.5f;

    private Rigidbody2D rb;
    private Vector2 startPos;
    private bool goingUp = true;

    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        startPos = rb.position;
    }

    void FixedUpdate()
    {
        Move();
    }

    private void Move()
    {
        float moveY;
        float diff = Math.Abs(yUp - yDown);

        if (goingUp)
        {
            // With yUp 1, yDown 0, upTime 0.1 and a 0.02 step, each step rises 1 * 0.02 / 0.1 =
            // 0.2.
            moveY = diff * Time.deltaTime / upTime;
        } else
        {
            moveY = -diff * Time.deltaTime / downTime;
        }
        rb.MovePosition(rb.position + new Vector2(0, moveY));

        // The direction flips once the offset from the start passes a bound, not when it reaches
        // the bound exactly.
        if (rb.position.y - startPos.y > yUp)
        {
            goingUp = false;
        }
        
        if (rb.position.y - startPos.y < yDown)
        {
            goingUp = true;
        }
    }
}
