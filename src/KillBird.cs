/*
 * An enemy that walks at speed and turns when a side check reports contact or when it is nearly
 * stopped. Every dropRate seconds it spawns a killDrop clone moving at its horizontal speed. When
 * the player touches it, it adds drop kudos, sets the player's vertical velocity to bounceForce
 * and dies. Dying hides its sprites, plays death particles and removes the object after 0.1 s.
 * DoDie is also a listener on the inherited deathEvent, and dead makes sure it runs once.
 */
using System;
using UnityEngine;

public class KillBird : DeathObject {
    [Header ("Colliders")]
    public EventOnTrigger topCheck;
    public EventOnTrigger leftCheck;
    public EventOnTrigger rightCheck;
    public float bounceForce = -1;
    public float speed = 1;
    public float dropRate = 1;
    public GameObject deathParticles;
    public GameObject killDrop;
    public int drop = 10;

    private KudosController kudosController;
    private bool godmode;
    private GameObject player;
    private Rigidbody2D rb;
    private float jumpTime;
    private float jumpWallTime;
    private float toggleDamping = 0.5f;
    private bool dead;
    private float toggleDampingTime = 0;
    private bool movingRight = true;
    private float dropTime = 0;
    // Start is called before the first frame update
    void Start () {
        rb = GetComponent<Rigidbody2D> ();
        // Each side check creates its triggerEvent in Awake, so these events exist by the time
        // Start adds listeners.
        topCheck.triggerEvent.AddListener (OnTopCheck);
        rightCheck.triggerEvent.AddListener (OnRightCheck);
        leftCheck.triggerEvent.AddListener (OnLeftCheck);
        kudosController = GameObject.Find ("KudosCounter").GetComponent<KudosController> ();
        player = GameObject.Find ("Player");
        godmode = CheatList.GetCheatValue ("godmode");
        deathEvent.AddListener (DoDie);
    }

    // Update is called once per frame
    void Update () {
        base.Update ();
        Move ();
        // toggleDampingTime is a cooldown shared by both turn paths. While it is positive
        // ToggleDirection does nothing, so a wall contact and a stall within 0.5 s give only one
        // turn.
        if (toggleDampingTime >= 0) 
            toggleDampingTime -= Time.deltaTime;
        dropTime -= Time.deltaTime;
        if (dropTime <= 0) {
            Drop();
            dropTime = dropRate;
        }

    }

    void Drop() {
        GameObject drop = Instantiate(killDrop);
        drop.transform.position = transform.position;
        drop.GetComponent<Rigidbody2D>().velocity = new Vector2(speed,0);
        drop.SetActive(true);
    }

    void Move () {
        // Moving too slowly -> invert direction
        if (Math.Abs(rb.velocity.x) <= 0.01f && toggleDampingTime <= 0) {
            ToggleDirection ();
            toggleDampingTime = toggleDamping;
        }
        // The x velocity is set to speed every frame, so the sign of speed is the walking
        // direction, while y stays under physics.
        rb.velocity = new Vector2 (speed, rb.velocity.y);
    }

    void LookDir (bool lookRight) {
        if (lookRight) {
            var scale = transform.localScale;
            scale.x = 1;
            transform.localScale = scale;
        } else {
            var scale = transform.localScale;
            scale.x = -1;
            transform.localScale = scale;
        }
    }

    void Jump (Vector2 direction) {
        // Frame time is capped at 0.011 s, so a slow frame does not give a bigger push.
        float time = Time.deltaTime;
        if (time > 0.011f)
            time = 0.011f;
        rb.AddForce (direction * time);
    }

    void OnCollisionEnter2D (Collision2D collision) {
        // Only die once
        if (collision.gameObject.CompareTag ("Player") && !dead) {
            kudosController.addKudos (drop);
            // Bounce Player a little
            player.GetComponent<Rigidbody2D>().velocity = new Vector2 (player.GetComponent<Rigidbody2D>().velocity.x, bounceForce);
            DoDie();
        }
    }

    public void DoDie () {
        if (!dead) {
            // Destroy after _actual_ dying (To spare "Ease" Animation in other functions)
            Invoker.InvokeDelayed (DestroyKillObject, 0.1f);

            // Make invisible and activate particles
            foreach (SpriteRenderer renderer in GetComponentsInChildren<SpriteRenderer> ())
                renderer.enabled = false;
            GameObject particle = Instantiate (deathParticles);
            particle.transform.position = transform.position;
            particle.SetActive (true);
            Destroy(particle, particle.GetComponentInChildren<ParticleSystem>().main.duration);
            dead = true;
        }
    }

    private void DestroyKillObject () {
        Destroy (gameObject);
    }

    void OnTopCheck (string tag) {

    }

    void OnRightCheck (string tag) {
        ToggleDirection ();
    }

    void OnLeftCheck (string tag) {
        ToggleDirection ();
    }

    void ToggleDirection () {
        if (toggleDampingTime <= 0) {
            speed *= -1;
            LookDir (speed > 0);
            toggleDampingTime = toggleDamping;
        }
    }
}
