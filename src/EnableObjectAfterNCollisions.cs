/*
 * Counts trigger entries by the object named colliderName. Once the count is used up, it sets
 * every listed object active or inactive according to enable.
 */
using UnityEngine;

public class EnableObjectAfterNCollisions : MonoBehaviour
{
    public string colliderName = "Player";  // only enable something if a specific object collides
    public int numCollisions = 4;   // number of collisions needed until things actualy happen
    public GameObject[] objsToEnable; // list of things that should (de-)activate after the specified number of collisions happened
    public bool enable = true; // if true, enable object, other wise disable the object after the specified number of collisions
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.gameObject.name == colliderName)
        {
            numCollisions--;
            // With the default 4, the fourth entry applies the change. The counter keeps falling
            // below zero, so every later entry applies it again.
            if(numCollisions <= 0)
            {
                foreach(GameObject obj in objsToEnable)
                {
                    obj.SetActive(enable);
                }
            }
        }
    }
}
