using UnityEngine;

public class WireTransformer : MonoBehaviour
{
    public GameObject firstObject; // start of wire
    public GameObject secondObject; // end of wire
    public Vector2 offset; // unused
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {

    }

    // Updates the visual representation of the wire and the game collider
    // called on object movement
    public void UpdateWire()
    {
        LineRenderer rend = GetComponent<LineRenderer>(); // lianerenderer for visual representation
        rend.SetPosition(0, firstObject.transform.position); // set the first of the 2 positions on the wire
        rend.SetPosition(1, secondObject.transform.position); // set the second of the 2 positions on the wire

        BoxCollider2D bc = GetComponent<BoxCollider2D>(); // changes the boxcolliders size and position (so it matches the wire)
        bc.size = new Vector2(Mathf.Abs(firstObject.transform.position.x - secondObject.transform.position.x), bc.size.y);
        bc.transform.position = (secondObject.transform.position + firstObject.transform.position) / 2;
    }
}
