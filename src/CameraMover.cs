/*
 * Orbits the main camera around the position centerObject had at Start. Every frame the camera
 * turns to face that center. While mouse button 3 is held, mouse motion rotates the camera's
 * offset vector around this object's up axis and the camera's right axis.
 */
using UnityEngine;

public class CameraMover : MonoBehaviour
{
    public GameObject centerObject;
    public float sensitivity = 1f;

    private GameObject cam;
    private Vector3 center;
    private float distance;
    private Vector3 currDir;

    // Start is called before the first frame update
    void Start()
    {
        cam = Camera.main.gameObject;
        center = centerObject.transform.position;
        currDir = cam.transform.position - center;
        distance = currDir.magnitude;
    }

    // Update is called once per frame
    void Update()
    {
        cam.transform.LookAt(center);
        if (Input.GetMouseButton(3))
        {

            float rotXaxis = Input.GetAxis("MouseX") * sensitivity;
            float rotYaxis = Input.GetAxis("MouseY") * sensitivity;

            Quaternion rotX = Quaternion.AngleAxis(rotXaxis, transform.up);
            Quaternion rotY = Quaternion.AngleAxis(rotYaxis, cam.transform.right);

            // A rotation keeps the offset's length, so the camera stays at its starting distance
            // from the center.
            currDir = (rotX * rotY) * currDir;
            cam.transform.position = center + currDir;
        }
    }
}
