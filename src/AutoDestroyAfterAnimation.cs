using UnityEngine;

public class AutoDestroyAfterAnimation : MonoBehaviour
{
    public Animator animator;
    public float delay;
    // Start is called before the first frame update
    void Start()
    {
        Destroy(gameObject, animator.GetCurrentAnimatorStateInfo(0).length + delay);
    }
}
