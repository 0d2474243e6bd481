using UnityEngine;

public class MoveMenu : MonoBehaviour
{
    private Vector3 clickPoint;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnMouseDown()
    {
        clickPoint = Camera.main.ScreenToWorldPoint(Input.mousePosition) - transform.parent.position;
    }

    private void OnMouseDrag()
    {
        Vector3 mousePoint = Camera.main.ScreenToWorldPoint(Input.mousePosition) - clickPoint;
        transform.parent.GetComponent<Rigidbody>().MovePosition(new Vector3(mousePoint.x, mousePoint.y, transform.parent.position.z));
    }
}
