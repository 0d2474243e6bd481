/*
 * Counts trigger entries by objects whose name equals colliderName. It sets limitReached once the
 * count reaches limit; nothing in this class resets the flag.
 */
using UnityEngine;

public class CountCollides : MonoBehaviour
{
    public int numCollisions;
    public bool limitReached;

    public int limit = 4;
    public string colliderName = "Player";

    // Start is called before the first frame update
    void Start()
    {

    }

    void Update()
    {

    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.name == colliderName)
        {
            numCollisions++;
        }

        // This is checked on every entry, but the count grows only on matching names.
        if (numCollisions >= limit)
        {
            limitReached = true;
        }
    }
}
