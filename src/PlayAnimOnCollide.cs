using UnityEngine;

public class PlayAnimOnCollide : MonoBehaviour
{
    public string colliderName = "Player";

    public Animator animator;
    public string animationName;

    // Start is called before the first frame update
    void Start()
    {
        if(animator == null)
        {
            animator = GetComponent<Animator>();
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter2D(Collider2D collider)
    {
        if (collider.gameObject.name == colliderName)
        {
            animator.Play(animationName);
        }
    }
}
