/*
 * Reads player input every frame and hands it to CharacterController2D in the physics step. It
 * drives the walk, jump and land animator parameters from the controller's events and handles
 * pausing, dying and winning. Death and winning both disable movement and raise their UnityEvent
 * later through Invoker, which counts unscaled time.
 */
using UnityEngine;
using UnityEngine.Events;

public class PlayerMovement : DeathObject
{
    public float runSpeed = 40f;

    public CharacterController2D controller;
    /// <summary>
    /// Starts true, so the player stays still until other code clears it.
    /// </summary>
    public bool disableMovement = true;

    public Animator walkAnimator;

    public bool pause;

    public GameObject deathParticles;

    float horizontalMove = 0f;
    bool jump = false;
    bool crouch = false;

    [HideInInspector]
    public UnityEvent OnPlayerDied;
    [HideInInspector]
    public UnityEvent OnPlayerWon;
    [HideInInspector]
    public bool dead;
    // Start is called before the first frame update
    void Start()
    {
        controller.landEvent.AddListener(PlayerLanded);
        controller.jumpEvent.AddListener(PlayerJump);
        deathEvent.AddListener(PlayerDie);
    }

    // Update is called once per frame
    void Update()
    {
        // Runs the DeathObject base update before any input is read.
        base.Update();
        if (!pause && !disableMovement)
        {
            if (!disableMovement)
            {
                horizontalMove = Input.GetAxisRaw("Horizontal") * runSpeed;
                // Presses are OR-ed into the stored flags, so a press seen in any frame is kept
                // until FixedUpdate passes it to Move and clears it. Without this, a press that
                // falls between two physics steps could be lost.
                jump = Input.GetButtonDown("Jump") || Input.GetButtonDown("Jump2") || jump;
                crouch = Input.GetButtonDown("Crouch") || crouch;
            }
            else
            {
                horizontalMove = 0;
                jump = false;
                crouch = false;
            }

            if (crouch)
            {
                walkAnimator.SetTrigger("Jump");
            }

            walkAnimator.SetBool("Walk", horizontalMove != 0);
        }
    }

    private void FixedUpdate()
    {
        if (!pause && !disableMovement)
        {
            // horizontalMove already includes runSpeed: an axis of 1, runSpeed 40 and a 0.02 s
            // fixed step give 0.8 to Move.
            controller.Move(horizontalMove * Time.fixedDeltaTime, crouch, jump);
            jump = false;
            crouch = false;
        }
    }

    void PlayerLanded()
    {
        // The Land trigger plays only when the vertical velocity is below 1 at the moment of
        // landing.
        if (controller.m_Rigidbody2D.velocity.y < 1f)
        {
            walkAnimator.SetTrigger("Land");
        }
    }

    void PlayerJump()
    {
        walkAnimator.SetTrigger("Jump");
    }

    public void PausePlayer(bool paused)
    {
        pause = paused;
    
        if (paused)
        {
            // A static body ignores forces and gravity, so the player freezes in place while
            // paused.
            GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;
        }
        else
        {
            GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;
        }
    }

    public void PlayerDie()
    {
        // Runs at most once, because dead blocks repeats, and the GodMode cheat blocks death
        // altogether.
        if (!dead && !CheatList.GetCheatValue("GodMode"))
        {
            disableMovement = true;
            
            foreach(var sprite in GetComponentsInChildren<SpriteRenderer>())
            {
                sprite.enabled = false;
            }

            GetComponent<BoxCollider2D>().enabled = false;
            GetComponent<CapsuleCollider2D>().enabled = false;
            GameObject particles = Instantiate(deathParticles);
            particles.transform.position = transform.position;
            particles.SetActive(true);
            // The particle object is destroyed, and OnPlayerDied is raised, after the same
            // duration, read from the first ParticleSystem in its children.
            Destroy(particles, particles.GetComponentInChildren<ParticleSystem>().main.duration);

            Invoker.InvokeDelayed(InvokeDieEvent, particles.GetComponentInChildren<ParticleSystem>().main.duration);

            dead = true;
        }
    }

    public void Won()
    {
        disableMovement = true;
        // High drag brakes the body quickly, and OnPlayerWon follows 2.5 unscaled seconds later.
        GetComponent<Rigidbody2D>().drag = 500;
        Invoker.InvokeDelayed(SetWinEvent, 2.5f);
    }
    void SetWinEvent()
    {
        OnPlayerWon.Invoke();
    }

    public void InvokeDieEvent()
    {
        OnPlayerDied.Invoke();
    }
}
