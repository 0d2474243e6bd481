using UnityEngine;

public class KillObject : DeathObject
{
    public float detectionRadius = 2f;
    public float bounceForce = 1f; // force the player gets bounced off
    [Header("Jump")]
    public float jumpForce = 1f; // force to move towards player
    public float yBoost = 1f; // boost to the y move
    [Range(0f, 100f)]
    public float jumpPrecision = 50f;// chance to jump towards player rather than random movement
    // double edged sword: if precision = 100 successfully sneak by it, as it won't try to jump back, but if it hits you once in the face it wont let go and will hit repeatedly as if precision was 0
    public float jumpRate = 1f; // define how often object can jump towards player
    public float maxJumpRate = 0.1f; // max time opject can jump when hitting an obstacle
    public int drop = 10; // how much kudos get added when jumped on

    [Header("Colliders")]
    public EventOnTrigger topCheck; // Event for player jumping on the spikeball
    public EventOnTrigger leftCheck;
    public EventOnTrigger rightCheck;
    public GameObject deathParticles;

    private KudosController kudosController;
    private bool godmode = false; // Godmodecheck
    private GameObject player;
    private float jumpTime; // countdown for jump
    private float jumpWallTime; // countdown for jump at wall event
    private Rigidbody2D rb;
    private bool dead = false;
    private bool wasLeft;

    // Start is called before the first frame update
    void Start()
    {
        topCheck.triggerEvent.AddListener(OnTopCheck);
        rightCheck.triggerEvent.AddListener(OnRightCheck);
        leftCheck.triggerEvent.AddListener(OnLeftCheck);
        kudosController = GameObject.Find("KudosCounter").GetComponent<KudosController>();

        jumpTime = jumpRate;
        jumpWallTime = maxJumpRate;
        rb = GetComponent<Rigidbody2D>();
        player = GameObject.Find("Player");
        godmode = CheatList.GetCheatValue("godmode");
        deathEvent.AddListener(DoDie);
    }

    // Update is called once per frame
    void Update()
    {
        base.Update();

        // Check if player is in radius
        if ((transform.position - player.transform.position).magnitude <= detectionRadius)
        {
            MoveToPlayer();
        }

        // check if monster should turn around
        if (wasLeft && transform.position.x - player.transform.position.x < 0) LookDir(true);
        else if (!wasLeft && transform.position.x - player.transform.position.x > 0) LookDir(false);
        wasLeft = transform.position.x - player.transform.position.x > 0;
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
    /// Moves to Player and jumps randomly
    /// </summary>
    private void MoveToPlayer()
    {
        // Countdown for jumps
        jumpTime -= Time.deltaTime;
        if (jumpTime <= 0)
        {
            // jump precisely or randomly
            if (jumpPrecision >= Random.Range(0, 100))
                Jump(((player.transform.position - transform.position).normalized + new Vector3(0, Random.Range(0f, yBoost), 0)) * jumpForce);
            else
                RandomMove();
            jumpTime = jumpRate;
        }
    }

    /// <summary>
    /// Moves randomly
    /// </summary>
    private void RandomMove()
    {
        rb.AddForce(new Vector2(Random.Range(-1.5f, 1.5f), Random.Range(0.2f, 1f)) * jumpForce * Time.deltaTime);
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
    /// Will try a jump on event right or left
    /// </summary>
    /// <param name="tag"></param>
    void OnRightCheck(string tag)
    {
        JumpObstacle();
    }
    void OnLeftCheck(string tag)
    {
        JumpObstacle();
    }

    /// <summary>
    /// Jumps towards player and stuff
    /// </summary>
    private void JumpObstacle()
    {
        jumpWallTime -= Time.deltaTime;
        if (jumpWallTime <= 0)
        {
            Jump((player.transform.position - transform.position).normalized * jumpForce);
            jumpWallTime = maxJumpRate;
        }
    }

}
