/*
 * Lets the player crouch into this tunnel and come out at target. The trigger callbacks record the
 * player and its Animator while the player stands in the tunnel. A crouch press then starts a
 * chain of scheduled calls: StartTeleport plays the in animation, TeleportPlayer moves the player
 * and camera and plays the out animation, and EnablePlayerMovement restores control and cleans up.
 * The teleporting flag blocks a second start and holds the player's velocity at zero in between.
 */
using UnityEngine;

public class TunnelController : MonoBehaviour
{
    GameObject player;
    public GameObject target;
    public GameObject mask;

    public GameObject templateMask;

    public bool resetCamera = true;
    public float cameraOffsetY = 1f;

    bool playerOnTunnel;

    Animator anim;

    GameObject mainCamera;
    float cameraBasePos;
    bool teleporting;

    ParticleSystem particles;
    ParticleSystem targetParticles;

    GameObject targetMask;

    // Start is called before the first frame update
    void Start()
    {
        particles = GetComponentInChildren<ParticleSystem>();
        // targetParticles is still null here, so this only switches off the tunnel's own emission.
        EnableEmission(false);

        mainCamera = GameObject.Find("Main Camera");

        cameraBasePos = mainCamera.transform.position.y;
    }

    // Update is called once per frame
    void Update()
    {
        if (playerOnTunnel && Input.GetButtonDown("Crouch") && !teleporting)
        {
            StartTeleport();
        }

        if (teleporting)
        {
            player.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        }
    }

    void StartTeleport()
    {
        // A mask is spawned at target from templateMask only when target has no SpriteMask of its
        // own; otherwise targetMask stays null.
        if (target.GetComponent<SpriteMask>() == null)
        {
            targetMask = Instantiate(templateMask, target.transform);
            targetMask.SetActive(true);
        }
        EnableEmission(true);
        mask.SetActive(true);
        teleporting = true;
        player.GetComponent<PlayerMovement>().disableMovement = true;
        player.GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
        // Centers the player horizontally on the tunnel before the in animation plays.
        player.transform.position = new Vector3(transform.position.x, player.transform.position.y, player.transform.position.z);
        anim.Play("PlayerInTunnel");
        anim.Update(0); // Play takes effect at the next update, so the length is read after one
        float animTime = anim.GetCurrentAnimatorStateInfo(0).length;
        // Invoke finds the method by its name string, so renaming TeleportPlayer would silently
        // break the chain.
        Invoke("TeleportPlayer", animTime);
    }

    void TeleportPlayer()
    {
        teleporting = false;
        // Places the player half the target's world height above its centre, so a target at y 3
        // with scale 2 gives y 4.
        player.transform.position = target.transform.position + new Vector3(0, target.transform.lossyScale.y / 2f, 0);
        if (resetCamera)
        {
            mainCamera.GetComponent<CameraController>().ResetCameraY();
        }
        else
        {
            mainCamera.transform.position = new Vector3(mainCamera.transform.position.x, target.transform.position.y + cameraOffsetY, mainCamera.transform.position.z);
        }
        anim.Play("PlayerOutTunnel");
        anim.Update(0);
        Invoke("EnablePlayerMovement", anim.GetCurrentAnimatorStateInfo(0).length);
    }

    void EnablePlayerMovement()
    {
        player.GetComponent<PlayerMovement>().disableMovement = false;
        mask.SetActive(false);
        if(targetMask != null)
        {
            Destroy(targetMask);
        }
        EnableEmission(false);
    }

    void EnableEmission(bool enable)
    {
        var emission = particles.emission;
        emission.enabled = enable;
        if (enable)
        {
            // Copies this tunnel's particle object under target so particles play at both ends.
            // When emission is turned off, the copy is stopped and destroyed three seconds later,
            // which lets its particles fade.
            var tempTunnel = Instantiate(particles.gameObject, target.transform);
            tempTunnel.transform.position = target.transform.position;
            targetParticles = tempTunnel.GetComponent<ParticleSystem>();
        }
        else
        {
            if(targetParticles != null)
            {
                var targetEmission = targetParticles.emission;
                targetEmission.enabled = false;

                Destroy(targetParticles.gameObject, 3f);
            }
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player") && !collision.isTrigger)
        {
            player = collision.gameObject;
            anim = player.GetComponentInChildren<Animator>();

            playerOnTunnel = true;
        }
    }

    /// <summary>
    /// Repeats the enter logic, so a player who is still overlapping is picked up again after
    /// playerOnTunnel was cleared.
    /// </summary>
    private void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.CompareTag("Player") && !collision.isTrigger)
        {
            player = collision.gameObject;
            anim = player.GetComponentInChildren<Animator>();

            playerOnTunnel = true;
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        // The tunnel state ends only when the player's feet trigger leaves, not the body collider
        // that set it.
        if (collision.gameObject.CompareTag("Playerfeet") && collision.isTrigger)
        {
            playerOnTunnel = false;
        }
    }
}
