/*
 * Spawns a new, unrotated dropType at this object's position each time any collider enters its
 * trigger, without filtering.
 */
using UnityEngine;

public class DropOnCollision : MonoBehaviour
{
    public GameObject dropType; // the thing that drops, for example a metal bar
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
        Instantiate(dropType, transform.position, Quaternion.identity);
    }
}
