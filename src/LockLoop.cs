using UnityEngine;

public class LockLoop : MonoBehaviour
{
    public WhileLoopController whileLoop;
    CountCollides counter;
    // Start is called before the first frame update
    void Start()
    {
        counter = GetComponent<CountCollides>();
    }

    // Update is called once per frame
    void Update()
    {
        if (counter.limitReached)
        {
            whileLoop.UnlockLoop();
        }
    }
}
