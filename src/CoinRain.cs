/*
 * Spawns falling drop copies at rate per second, either at this position or at a random x within
 * width, until maxCollects drops have been collected. Each drop is given the KudosController and
 * this spawner. A drop reports its collection through DropCollected and can be removed through
 * KillDrop. Each frame, drops that are not dead and have fallen more than maxDistance below the
 * spawner are destroyed.
 */
using System.Collections.Generic;
using UnityEngine;

public class CoinRain : MonoBehaviour
{
    public float width = 3f;
    public float rate = 5f;
    public bool randomize = false;
    public GameObject drop;
    public float maxDistance = 5f;
    public float maxCollects = 10f;
    public KudosController controller;

    private float timer;
    private float numCollect = 0;
    private List<GameObject> drops;
    private List<GameObject> deadDrops;

    // Start is called before the first frame update
    void Start()
    {
        drops = new List<GameObject>();
        deadDrops = new List<GameObject>();
    }

    // Update is called once per frame
    void Update()
    {
        // timer starts at 0, so one drop spawns on the first frame; after that, rate 5 gives one
        // drop every 0.2 seconds.
        if (timer <= 0)
        {
            SpawnDrop();
            timer = 1f / rate;
        }
        else
        {
            timer -= Time.deltaTime;
        }

        foreach (GameObject d in drops)
        {
            if (!d.GetComponent<RainDrop>().dead)
            {
                if (transform.position.y - d.transform.position.y > maxDistance)
                {
                    // Drops are gathered here first because removing items from drops inside its
                    // own foreach would break the enumeration.
                    deadDrops.Add(d);
                }
            }
        }

        foreach (GameObject d in deadDrops)
        {
            KillDrop(d);
        }
        deadDrops.Clear();
    }

    public void SpawnDrop()
    {
        // Spawning stops for good once numCollect reaches maxCollects; drops already falling carry
        // on.
        if (numCollect < maxCollects)
        {
            Vector3 spawnpos;
            if (randomize)
            {
                // With width 3 at x 0, drops appear between x -1.5 and 1.5.
                spawnpos = new Vector3(Random.Range(transform.position.x - width / 2, transform.position.x + width / 2), transform.position.y, transform.position.z);
            }
            else
            {
                spawnpos = transform.position;
            }
            GameObject newdrop = Instantiate(drop, spawnpos, Quaternion.identity); // https://answers.unity.com/questions/605893/spawn-prefab-from-script-at-random-positions.html
            newdrop.GetComponent<RainDrop>().controller = controller;
            newdrop.GetComponent<RainDrop>().coinRain = this;
            drops.Add(newdrop);
        }
    }

    public void DropCollected()
    {
        numCollect++;
    }

    public void KillDrop(GameObject deadDrop)
    {
        // Drops removed here are no longer checked by Update.
        drops.Remove(deadDrop);
        Destroy(deadDrop);
    }

    private void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.red;
        // The red bar marks the spawn line, and the blue bar marks the kill line maxDistance below
        // it.
        Gizmos.DrawCube(transform.position, new Vector3(width, 0.1f, 0));

        Gizmos.color = Color.blue;
        Gizmos.DrawCube(transform.position - new Vector3(0, maxDistance, 0), new Vector3(width, 0.1f, 0));
    }
}
