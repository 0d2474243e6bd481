using UnityEngine;

public class CollectCount : MonoBehaviour
{

    public int amount = 1;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public bool Collect()
    {
        if (amount > 0)
        {
            amount--;
            return true;
        }

        return false;
    }
}
