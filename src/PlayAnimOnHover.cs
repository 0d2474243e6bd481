using UnityEngine;

public class PlayAnimOnHover : MonoBehaviour
{
    public string animationName = "GravityCubeHighlight";
    private Animator anim;
    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnMouseEnter()
    {
        anim.Play(animationName);
    }
}
