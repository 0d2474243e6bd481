using System.Collections.Generic;
using UnityEngine;

public class PlatformController : MonoBehaviour
{
    public List<Vector2> vertices; // moving vector positions
    public float speed; // fixed speed of movement
    public float restTime; // time to stand still at position

    private Vector2 vertice; // next pos
    private Vector2 startPos; // starting position of object
    private float tempRestTime; // countdown for restTime
    private float tempDir; // next direction
    private List<Vector3> vertices3D;
    private List<Vector2> verticesWorld;
    private float lastDistToVert;
    private Rigidbody2D rb;

    public bool moveEnabled = true;// for triggerVIs

    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        startPos = rb.position;
        vertice = vertices[0]; // set first vector
    }

    // Update is called once per frame
    void FixedUpdate()
    {
        if (moveEnabled)
            Move();
    }

    /// <summary>
    /// moves platforms
    /// </summary>
    private void Move()
    {
        Vector2 objPos = GetComponent<Rigidbody2D>().position;
        if (tempRestTime <= 0 && (lastDistToVert - (startPos + vertice - objPos).magnitude < 0  || rb.velocity.magnitude <= 0))// unless resting, checks if distance to goal is getting larger, or if the velocity is 0, so it should choose new vertice
        {
            if (vertices.IndexOf(vertice) < vertices.Count - 1) // next vertice, or first
            {
                vertice = vertices[vertices.IndexOf(vertice) + 1];
            }
            else
            {
                vertice = vertices[0];
            }
            
            tempRestTime = restTime;
            rb.velocity = Vector2.zero; // stands still during the rest
            tempDir = System.Math.Sign((vertice - new Vector2(transform.position.x, transform.position.y)).magnitude); // updates new direction
        }
        lastDistToVert = (startPos + vertice - objPos).magnitude; // for new rest checking

        tempRestTime -= Time.fixedDeltaTime; // decreases timer
        if (tempRestTime <= 0)
        {
            rb.velocity = (vertice + startPos - rb.position).normalized * speed*Time.fixedDeltaTime; // moves into direction
        }
    }

    // draws the line between all points
    private void OnDrawGizmosSelected()
    {
        Gizmos.color = new Color(1, 0, 0, .5f);
        vertices3D = new List<Vector3>();
        foreach (Vector2 vertice in vertices)
        {
            vertices3D.Add(new Vector3(transform.position.x + vertice.x, transform.position.y + vertice.y, transform.position.z));
        }
        for (int i = 0; i < vertices3D.Count; i++)
        {
            if (i < vertices3D.Count - 1) Gizmos.DrawLine(vertices3D[i], vertices3D[i + 1]);
            else Gizmos.DrawLine(vertices3D[i], vertices3D[0]); // last one needs to connect to first one
        }

    }
}
