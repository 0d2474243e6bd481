using UnityEngine;

public class CheatBox : MonoBehaviour
{
    public float lifeTime = 15f;
    private Animator anim;

    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        lifeTime -= Time.deltaTime;

        if (lifeTime <= 0)
        {
            Die();
        }
    }

    private void Die()
    {
        anim.Play("CheatBoxDie");
        anim.Update(0); // Play takes effect at the next update, so the length is read after one
        enabled = false; // dies once
        Destroy(gameObject, anim.GetCurrentAnimatorStateInfo(0).length);
    }
}
