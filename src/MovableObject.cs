using UnityEngine;

public class MovableObject : MonoBehaviour
{
    public LineRenderer wire;
    public float maxForce = 1000; // inspector values for joints
    public float breakForce = 500; // inspector values for joints
    private Rigidbody2D rb;
    private Vector2 hitPos;
    private TargetJoint2D tj;
    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponentInChildren<Rigidbody2D>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Creates connection to mouse position
    /// </summary>
    private void OnMouseDown()
    {
        hitPos = Camera.main.ScreenToWorldPoint(Input.mousePosition) - transform.position;
        tj = gameObject.AddComponent<TargetJoint2D>();
        tj.anchor = Quaternion.Euler(-transform.rotation.eulerAngles) * hitPos;
        tj.target = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        tj.maxForce = maxForce;
        tj.breakForce = breakForce;
    }

    /// <summary>
    /// updates joint connection and wirerenderer
    /// </summary>
    private void OnMouseDrag()
    {
        if (tj != null)
        {
            tj.target = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            Vector2 connectPoint = transform.rotation * tj.anchor;
            wire.SetPosition(0, new Vector2(transform.position.x, transform.position.y) + connectPoint);
            wire.SetPosition(1, tj.target);
            wire.enabled = true;
        }
        else
        {
            wire.enabled = false;
        }
    }

    /// <summary>
    /// Destroys joint on release and disables wire
    /// </summary>
    private void OnMouseUp()
    {
        if (tj != null)
        {
            Destroy(tj);
        }
        wire.enabled = false;
    }
}
