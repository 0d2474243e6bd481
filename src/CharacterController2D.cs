/*
 * Drives the player's Rigidbody2D from per-step input passed to Move, which uses
 * Time.fixedDeltaTime for its timers. Sensor colliders report through SideCheck, setting the wall
 * flags and the grounded flag. Grounded follows the ground sensor and is also cleared by
 * SetGroundedFalse, which is scheduled 0.05 seconds after a jump. Move smooths horizontal velocity
 * toward the input unless the player pushes into a wall, flips the sprite, applies a buffered jump
 * with a cooldown, and stomps on crouch. Cheat state from CheatList changes jump force, speed and
 * particles, and it is reapplied whenever the cheat list loads or saves.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

public class CharacterController2D : MonoBehaviour
{
	[SerializeField] private float m_JumpForce = 400f;                          // How much force should be applied to the rigidbody when jumping.
	public float stompForce = 400f;                          // How much force should be applied to the rigidbody when stomping.
	[Range(0, 10)] [SerializeField] private float m_MovementSmoothing = 0.05f;  // How much to smooth out the movement
	public float keyToleranceTime = 0.1f;	// how long will the jump command hold (so the player does not need to fully press the jump key)
	private float jumpTimeLimit = 0.1f;	// how often may the character jump
	public Vector2 maxSpeed;	// max movement speed

	public Collider2D leftCheck;	// collider on the left of the character, used as sensor
	public Collider2D rightCheck;   // collider on the right of the character, used as sensor
	public Collider2D groundCheck;  // collider on the bottom of the character, used as sensor

	public ParticleSystem particles;	// partikel system on character, evtentually rotate it so the particles aren't always behind

	private bool m_FacingRight = true; // direction current character sheets to
	private Vector3 m_Velocity = Vector3.zero;
	private float jumpTime; // remaining time to be able to jump again
	private float keyDamping;   // remaining duration of the jump command 
	private float moveMultiplier = 1.0f; // cheat

	// character may not move through a side when a sensor triggers
	private bool onPlatform;
	private bool touchLeft;
	private bool touchRight;
	private bool m_Grounded;

	// current character rigidbody, used to move
	// is visible for other scripts
	[HideInInspector] public Rigidbody2D m_Rigidbody2D;

	private bool moveWithObject = false;	// does the character move with a object?
	bool wasGrounded = true;   // used to calculate particles
	private CatchPlayer objectBody; // if the object is moving, that objects rigidbody

	private bool stompUsed = false;	// character can only stomp mid-air once

	[HideInInspector] public UnityEvent landEvent; //invoked when character lands
	[HideInInspector] public UnityEvent jumpEvent; //invoked when character jumps

	private float originalJumpForce;

	private void Awake()
	{
		// Kept so cheat changes scale from the base value instead of compounding.
		originalJumpForce = m_JumpForce;

		landEvent = new UnityEvent();
		jumpEvent = new UnityEvent();

		m_Rigidbody2D = GetComponent<Rigidbody2D>();
		// Must run before AddListener, because loading creates cheatsUpdateEvent when it is still
		// null.
		CheatList.LoadList();
		CheatList.cheatsUpdateEvent.AddListener(OnCheatChange);
		// Applies the stored cheats at once instead of waiting for the next load or save.
		OnCheatChange();
	}

	private void OnCheatChange()
	{
		if (CheatList.GetCheatValue("particles"))
		{
			particles.gameObject.SetActive(true);
		}
		else
		{
			particles.gameObject.SetActive(false);
		}

        if (CheatList.GetCheatValue("jumpboost"))
        {
            // With the default 400 this gives 600, before the maxSpeed.y cap in Jump.
            m_JumpForce = originalJumpForce * 1.5f;
        }
        else
        {
            m_JumpForce = originalJumpForce;
        }

        if (CheatList.GetCheatValue("speedboost"))
        {
			moveMultiplier = 1.5f;
        }
        else
        {
			moveMultiplier = 1.0f;
		}
	}

	public void Update()
	{
	}

	// Called when recieving information from the sensors, distrubites the informatoin to the respective fields.
	public void SideCheck(string name, bool touching)
    {
		// The ground sensor's report sets the grounded flag. landEvent fires only on a change from
		// not grounded to grounded.
		switch (name)
        {
			case "left":
				touchLeft = touching;
				break;
			case "right":
				touchRight = touching;
				break;
			case "ground":
				if (!m_Grounded && touching)
					landEvent.Invoke();
				m_Grounded = touching;
				break;
        }
    }

	// called from PlayerMovement.cs, the rigidbody moves accordingly to calculations from here and from #FixedUpdate#
	public void Move(float move, bool crouch, bool jump)
	{
		move *= moveMultiplier;     // possible cheat

		var emission = particles.emission;
		if (m_Rigidbody2D.velocity.magnitude >= 0.1f)
		{
			// Signed, from -180 to 180: velocities (0, 5) and (0, -5) give 90 and -90 degrees.
			float angle = Vector2.SignedAngle(new Vector2(1, 0), m_Rigidbody2D.velocity);
			particles.gameObject.transform.rotation = Quaternion.Euler(new Vector3(0, 0, angle));
			emission.enabled = true;
		}
		else
		{
			particles.gameObject.transform.rotation = Quaternion.identity;
			emission.enabled = false;
        }

		if(moveWithObject) 	// update player movement according to its host
        {
			// Move is multiplied by 10 below, so dividing the host's x velocity by 10 carries it
			// over unchanged: a host moving at 3 units per second adds 0.3 here and 3 to the
			// target.
			move += (objectBody.velocity.x / 10);
		}

		Vector3 targetVelocity = new Vector2(move * 10f, m_Rigidbody2D.velocity.y);
		// prevent die when pushing yourself into a wall
		bool hasSpeedRight = (touchRight && targetVelocity.x > 0 && m_FacingRight || touchLeft && targetVelocity.x > 0 && !m_FacingRight);
		bool hasSpeedLeft = (touchRight && targetVelocity.x < 0 && !m_FacingRight || touchLeft && targetVelocity.x < 0 && m_FacingRight);

		// And then smoothing it out and applying it to the character
		if (!(hasSpeedRight || hasSpeedLeft))
		{
			Vector3 v = Vector3.SmoothDamp(m_Rigidbody2D.velocity, targetVelocity, ref m_Velocity, m_MovementSmoothing);

			// limit max speed
			if (Math.Abs(v.x) > maxSpeed.x)
            {
				// Example: maxSpeed.x 5 and v.x -7 give -5.
				v.x = Math.Sign(v.x) * maxSpeed.x;
            }

			// preserve y values, kind of unsure why this is needed, but it makes the movement look nicer
			v.y = m_Rigidbody2D.velocity.y;
			// The velocity becomes v turned by the transform's rotation; with no rotation it is v
			// itself.
			m_Rigidbody2D.velocity = transform.TransformDirection(v);


		}
		// If the input is moving the player right and the player is facing left...
		if (move > 0 && !m_FacingRight)
		{
			// ... flip the player.
			Flip();
		}
		// Otherwise if the input is moving the player left and the player is facing right...
		else if (move < 0 && m_FacingRight)
		{
			// ... flip the player.
			Flip();
		}




		// Jump buffer: a press keeps the request alive for keyToleranceTime. At 0.1 s and a 0.02 s
		// step that is five steps, so a press just before landing still jumps.
		keyDamping -= Time.fixedDeltaTime;
		if (jump)
		{
			keyDamping = keyToleranceTime;
		}

		// jumpTime is the cooldown; it is refilled to jumpTimeLimit after each jump.
		jumpTime -= Time.fixedDeltaTime;
		if (m_Grounded && keyDamping > 0 && jumpTime <= 0)
		{
			Invoke("SetGroundedFalse", 0.05f); // without this, flickering can occur and the player might stop be grounded

			// move already includes the speed multiplier and any host velocity, so standing on a
			// moving host does not count as standing still.
			Jump(move == 0);

			// reset all
			keyDamping = 0;
			jumpTime = jumpTimeLimit;
		}

		if (crouch)
		{
			Stomp();
		}

		// Stomp becomes available again only on a grounded step without crouch, so holding crouch
		// while landing keeps it spent.
		if (m_Grounded && !crouch)
        {
			stompUsed = false;
        }
	}

	private void Jump(bool highJump)
	{
		jumpEvent.Invoke();

		// add a jump to the current velocity
		Vector2 velocity;
		// high jump (when standing still and press jump)
		if (highJump)
		{
			velocity = new Vector2(m_Rigidbody2D.velocity.x, m_JumpForce * 1.1f);

		}
		else
		{
			velocity = new Vector2(m_Rigidbody2D.velocity.x, m_JumpForce);
		}

        if (Math.Abs(velocity.y) > maxSpeed.y)
        {
			velocity.y = Math.Sign(velocity.y) * maxSpeed.y;

        }

        // While rising the new upward velocity comes on top of the existing one; x is kept.
        if (m_Rigidbody2D.velocity.y > 0)
			m_Rigidbody2D.velocity += new Vector2(0, velocity.y);
		else
			m_Rigidbody2D.velocity = velocity;
	}

    public void MoveWithObject(CatchPlayer body, bool move)
	{
		objectBody = body;
		moveWithObject = move;
	}

    private void OnCollisionStay(Collision collisionInfo)
    {
		foreach (ContactPoint contact in collisionInfo.contacts)
        {
			Debug.DrawRay(contact.point, contact.normal * 10, Color.white);
        }
    }

    private void SetGroundedFalse()
	{
		m_Grounded = false;
	}

	private void Flip()
	{
		// Switch the way the player is labelled as facing.
		m_FacingRight = !m_FacingRight;

		// Multiply the player's x local scale by -1.
		Vector3 theScale = transform.localScale;
		// Negating the scale mirrors the sprite together with its child sensors and particles.
		theScale.x *= -1;
		transform.localScale = theScale;
	}

	public void Stomp()
    {
		if (!stompUsed)
        {
			// Replaces the vertical velocity with -stompForce and keeps x.
			m_Rigidbody2D.velocity = new Vector2(m_Rigidbody2D.velocity.x, -stompForce);
			stompUsed = true;
		}
    }
}
