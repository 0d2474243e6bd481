using UnityEngine;

public class DieWithAnim : MonoBehaviour
{
    public float timeToLife = 5f;
    public string animName = "CubePartDisappear";

    private Animator anim;
    private float currTime;

    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponentInChildren<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        currTime += Time.deltaTime;

        if (currTime >= timeToLife)
        {
            Die();
        }
    }

    private void Die()
    {
        anim.Play(animName);
        anim.Update(0); // Play takes effect at the next update, so the length is read after one
        enabled = false; // dies once
        Destroy(gameObject, anim.GetCurrentAnimatorStateInfo(0).length); // https://answers.unity.com/questions/505197/destroy-gameobject-after-animation-end.html
    }
}
