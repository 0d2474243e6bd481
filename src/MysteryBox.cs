/*
 * A box that reacts when the object named colliderName touches it with a non-trigger collider: it
 * plays animationName and shakes the camera. While kudoAmount lasts, each hit also adds one kudo,
 * spawns a copy of dropType and emits particleCount particles. Once the supply is used up, the
 * child sprite switches to offSprite.
 */
using UnityEngine;

public class MysteryBox : MonoBehaviour
{
    public string colliderName = "Player";

    public Animator animator;
    public string animationName;

    KudosController kudosController;
    public GameObject dropType;
    public int kudoAmount;
    public ParticleSystem particles;
    public int particleCount = 20;

    public Sprite offSprite;

    // Start is called before the first frame update
    void Start()
    {
        if (animator == null)
        {
            animator = GetComponent<Animator>();
        }
        // Uses the first object tagged KudosController, so at least one must exist when Start
        // runs.
        kudosController = GameObject.FindGameObjectsWithTag("KudosController")[0].GetComponent<KudosController>();

    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter2D(Collider2D collider)
    {
        if (collider.gameObject.name == colliderName && !collider.isTrigger)
        {
            animator.Play(animationName);
            GameObject.Find("Main Camera").GetComponent<CameraController>().ShakeCamera();
            if (kudoAmount > 0)
            {
                kudosController.increment();
                Instantiate(dropType, transform.position, Quaternion.identity);
                particles.Emit(particleCount);
                kudoAmount--;
            }
            // This is checked after the decrement, so with kudoAmount 2 the second hit both pays
            // out and switches the sprite. A box that starts at 0 switches on its first hit.
            if(kudoAmount <= 0)
            {
                ChangeSprite();
            }
        }  
    }

    void ChangeSprite()
    {
        GetComponentInChildren<SpriteRenderer>().sprite = offSprite;
    }
}
