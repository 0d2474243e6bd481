using UnityEngine;

public class KillWorm : DeathObject
{
    public float detectionRadius = 2f;
    public float bounceForce = 1f; // force the player gets bounced off
    public float speed = 1f; // speed of movement
    public int drop = 10; // how much kudos get added when jumped on

    [Header("Colliders")]
    public EventOnTrigger topCheck; // Event for player jumping on the spikeball
    public EventOnTrigger leftCheck;
    public EventOnTrigger rightCheck;
    public EventOnTrigger leftLeg; // a collider 'behind' the left side of the object so we can use it to time movement
    public EventOnTrigger rightLeg;
    public GameObject deathParticles;

    private KudosController kudosController;
    private bool godmode = false; // Godmodecheck
    private GameObject player;
    private float jumpTime; // countdown for jump
    private float jumpWallTime; // countdown for jump at wall event
    private Rigidbody2D rb;
    private bool dead = false;
    private float toggleDamping = 0.5f; // dont ToggleDirection faster than this
    private bool movingRight = true; // which Direction it is facing
    private float legReaction = 0.1f; // preventing tunneling
    private float legReactionTimeR = 1f;
    private float legReactionTimeL = 1f;
    private float toggleDampingTime; // countdown prevevenging toggling too fast

    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        topCheck.triggerEvent.AddListener(OnTopCheck);
        rightCheck.triggerEvent.AddListener(OnRightCheck);
        leftCheck.triggerEvent.AddListener(OnLeftCheck);
        leftLeg.triggerStayEvent.AddListener(OnLeftLegStay);
        rightLeg.triggerStayEvent.AddListener(OnRightLegStay);
        kudosController = GameObject.Find("KudosCounter").GetComponent<KudosController>();

        player = GameObject.Find("Player");
        godmode = CheatList.GetCheatValue("godmode");
        deathEvent.AddListener(DoDie);
    }

    // Update is called once per frame
    void Update()
    {
        base.Update();

        // Move
        Move();

        // Countdowns
        if (toggleDampingTime >= 0)
            toggleDampingTime -= Time.deltaTime;
        legReactionTimeR -= Time.deltaTime;
        legReactionTimeL -= Time.deltaTime;

        if (legReactionTimeR <= 0 || legReactionTimeL <= 0)
        {
            ToggleDirection();
        }
    }

    /// <summary>
    /// Move one direction
    /// </summary>
    private void Move()
    {
        // if moving too slow + enough countdown has passed toggle direction
        if (System.Math.Abs(rb.velocity.x) <= 0.01f && toggleDampingTime <= 0)
        {
            ToggleDirection();
            toggleDampingTime = toggleDamping;
        }
        rb.velocity = new Vector2(speed, rb.velocity.y);
    }

    private void LookDir(bool lookRight)
    {
        if (lookRight)
        {
            Vector3 scaler = transform.localScale;
            scaler.x = 1;
            transform.localScale = scaler;
        }
        else
        {
            Vector3 scaler = transform.localScale;
            scaler.x = -1;
            transform.localScale = scaler;
        }
    }

    /// <summary>
    /// moves into specified direction
    /// </summary>
    /// <param name="direction">Direction to move</param>
    private void Jump(Vector2 direction)
    {
        float time = Time.deltaTime;
        if (time > 0.011f) time = 0.011f;
        rb.AddForce(direction * time);
    }

    // If collides with player, you die, if destroyed kudos get added
    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.CompareTag("Player") && !godmode && !dead)
        {
            collision.gameObject.GetComponent<PlayerMovement>().PlayerDie();
        }
    }

    /// <summary>
    /// Shows the object dyink
    /// </summary>
    public void DoDie()
    {
        if (!dead)
        {
            Invoker.InvokeDelayed(DestroyKillObject, 0.1f);
            // swap sprites with particles

            foreach (var item in GetComponentsInChildren<SpriteRenderer>())
            {
                item.enabled = false;
            }

            foreach (var item in GetComponentsInChildren<BoxCollider2D>())
            {
                item.enabled = false;
            }

            GameObject particles = Instantiate(deathParticles);
            particles.transform.position = transform.position;
            particles.SetActive(true);
            Destroy(particles, particles.GetComponentInChildren<ParticleSystem>().main.duration);
            dead = true;
        }
    }

    /// <summary>
    /// Destroys this destroyer monster lol
    /// </summary>
    private void DestroyKillObject()
    {
        Destroy(gameObject);
    }

    /// <summary>
    /// Will kill this Monster and give player a little extra jump
    /// </summary>
    /// <param name="tag"></param>
    void OnTopCheck(string tag)
    {
        if (tag == "Player" && !dead)
        {
            kudosController.addKudos(drop);
            player.GetComponent<Rigidbody2D>().velocity = new Vector2(player.GetComponent<Rigidbody2D>().velocity.x, bounceForce);
            DoDie();
        }
    }

    /// <summary>
    /// Kills the player and toggles direction on event right or left
    /// </summary>
    /// <param name="tag"></param>
    void OnRightCheck(string tag)
    {
        if (tag == "Player")
        {
            player.GetComponent<PlayerMovement>().Die();
        }
        ToggleDirection();
    }
    void OnLeftCheck(string tag)
    {
        if (tag == "Player")
        {
            player.GetComponent<PlayerMovement>().Die();
        }
        ToggleDirection();
    }

    /// <summary>
    /// Toggles the moving Direction
    /// if Right it will now go left, and visa versa
    /// </summary>
    private void ToggleDirection()
    {
        if (toggleDampingTime <= 0)
        {
            speed *= -1;
            LookDir(speed > 0);
            toggleDampingTime = toggleDamping;
        }
    }

    /// <summary>
    /// onTrigger Stay events left and Right to prevent tunneling
    /// </summary>
    /// <param name="collider"></param>
    private void OnLeftLegStay(Collider2D collider)
    {
        legReactionTimeR = legReaction;
    }
    private void OnRightLegStay(Collider2D collider)
    {
        legReactionTimeL = legReaction;
    }
}
