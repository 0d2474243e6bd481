/*
 * Uses an animation as a strip of frames: Start freezes it at its first frame, and each touch by
 * the object named colliderName jumps forward one frame.
 */
using UnityEngine;

public class ToggleAnimOnCollide : MonoBehaviour
{
    public string colliderName = "Player";

    public Animator animator;
    public string animationName;

    public float totalFrames = 5;
    int frameNumber = 1;

    // Start is called before the first frame update
    void Start()
    {
        if (animator == null)
        {
            animator = GetComponent<Animator>();
        }

        animator.Play(animationName, 0, 0f);
        animator.speed = 0f;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter2D(Collider2D collider)
    {
        if (collider.gameObject.name == colliderName)
        {
            // With totalFrames 5, successive hits show normalized times 0.2, 0.4, 0.6 and 0.8.
            // frameNumber is then held at 4, so later hits stay on 0.8.
            animator.Play(animationName, 0, 1.0f/totalFrames * frameNumber);
            frameNumber++;
            if(frameNumber >= totalFrames)
            {
                frameNumber = Mathf.RoundToInt(totalFrames-1f);
            }
        }
    }
}
