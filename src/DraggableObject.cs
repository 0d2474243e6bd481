using UnityEngine;

public class DraggableObject : MonoBehaviour {
    private Vector2 clickPosition;
    private Rigidbody rb;

    private HingeJoint joint;
    private Vector3 hitPos;

    // Start is called before the first frame update
    void Start() {
        clickPosition = new Vector2();
        rb = GetComponent<Rigidbody>();
    }

    // Update is called once per frame
    void Update() {

    }

    private void OnMouseDown() {
        clickPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
    }

    private void OnMouseDrag() {
        // Drag
        rb.AddForce((Camera.main.ScreenToWorldPoint(Input.mousePosition) - rb.position) * force);

    }

    public float force = 1;
}
