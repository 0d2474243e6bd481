/*
 * When a collider with colliderTag enters, clones every object in the list while the spawn budget
 * lasts.
 */
using System.Collections.Generic;
using UnityEngine;

public class SpawnObjectsOnTrigger : MonoBehaviour
{
    public string colliderTag = "Player";

    public List<GameObject> objects;
    public float maxSpawnCount = 1;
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
        // maxSpawnCount is a float that drops by one per spawn, so 1 allows one spawn and 1.5
        // allows two.
        if(collision.gameObject.CompareTag(colliderTag) && maxSpawnCount > 0)
        {
            foreach(GameObject obj in objects)
            {
                // Each clone is placed where its template is and then activated, so the templates
                // can sit inactive in the scene.
                var spawned = Instantiate(obj); 
                spawned.transform.position = obj.transform.position;
                spawned.SetActive(true);
            }
            maxSpawnCount --;
        }
    }
}
