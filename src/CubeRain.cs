/*
 * Spawns copies of its first child as falling 3D cubes spread across a line width wide. Each cube
 * gets a random rotation, a velocity within 10% of xSpeed and ySpeed, and the texture of a random
 * sprite.
 */
using System.Collections.Generic;
using UnityEngine;

public class CubeRain : MonoBehaviour
{
    
    public float width = 10f;
    public float lifeTime = 10f;
    public float rate = 0.1f; // this means rate per second
    public float ySpeed = 1;
    public float xSpeed = 0.1f;
    public List<Sprite> sprites;

    private GameObject templateCube;
    private float currTime;

    void Start()
    {
        // Resets timeScale so that spawning runs even if a previous scene left the game paused.
        Time.timeScale = 1;
        // The child is kept as a template, and the copies are parented to this object.
        templateCube = transform.GetChild(0).gameObject;
        currTime = 0;
    }

    void Update()
    {
        if (currTime <= 0)
        {
            SpawnElement();
            // currTime is reset to rate after each spawn, so with 0.1 a cube appears about every
            // 0.1 seconds.
            currTime = rate;
        } else
        {
            currTime -= Time.deltaTime;
        }
    }

    private void SpawnElement()
    {
        float ySpeedNew = Random.Range(ySpeed * 0.9f, ySpeed * 1.1f);
        GameObject cube = Instantiate(templateCube, transform);
        cube.SetActive(true);
        cube.transform.position = new Vector3(transform.position.x + Random.Range(-width/2f, width/2f), transform.position.y, transform.position.z);
        cube.transform.rotation = Random.rotation;
        cube.GetComponent<Rigidbody>().velocity = new Vector2(Random.Range(xSpeed*0.9f, xSpeed*1.1f), Random.Range(ySpeed*0.9f, ySpeed*1.1f));
        // sprites must not be empty. The integer Range excludes its upper bound, so every index it
        // returns is valid.
        cube.GetComponent<MeshRenderer>().material.mainTexture = sprites[Random.Range(0, sprites.Count)].texture;
    }

    private void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawCube(transform.position, new Vector3(width, 0.1f, 0));
    }
}
