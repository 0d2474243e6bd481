/*
 * A cube that either fades out after timeToLife seconds or, at explosionChance percent rolled once
 * in Start, explodes at a random time. A right click on the cube explodes it at once. Explode
 * hides the cube and scatters particleCount particle clones that carry its velocity and texture.
 * It then uses the same Die path, which plays "Disappear" and destroys the object after that
 * clip's length.
 */
using UnityEngine;

public class GravityCube : MonoBehaviour {
    public float timeToLife = 20;
    public float particleCount = 30;
    public float particleSize = 0.1f;
    public float explosionForce = 1;

    [Range (0, 100)]
    public float explosionChance = 1;

    private float timeLived = 0;
    private Animator anim;
    public GameObject particles;

    private float timeToExplosion;

    private bool willExplode = false;
    private bool exploded = false;

    // Start is called before the first frame update
    void Start () {
        anim = GetComponent<Animator> ();
        // The integer Random.Range returns 0 to 99, so explosionChance 1 gives about one chance in
        // 100, and 100 makes the explosion certain.
        if (Random.Range (0, 100) < explosionChance) {
            // For timeToLife 20, the explosion falls between 2 and 10 seconds.
            timeToExplosion = Random.Range (timeToLife * .1f, timeToLife * 0.5f);
            willExplode = true;
        }
    }

    // Update is called once per frame
    void Update () {
        timeLived += Time.deltaTime;
        if (willExplode) {
            if (timeLived >= timeToExplosion) {
                Explode ();
            }
        } else if (timeLived >= timeToLife) {
            Die ();
        }

        RaycastHit hit;
        // The ray reaches 100 units and must hit this object's 3D collider, which Explode
        // disables, so later clicks miss.
        if (Input.GetMouseButtonDown (1) && Physics.Raycast (Camera.main.ScreenPointToRay (Input.mousePosition), out hit, 100) && hit.transform.gameObject == gameObject ) {
            Explode ();
        }
    }

    public void Die () {
        anim.SetTrigger ("Disappear");
        enabled = false; // dies once
        Destroy (gameObject, anim.GetCurrentAnimatorStateInfo (0).length);
    }

    private void Explode () {
        if (!exploded) {
            GetComponent<BoxCollider> ().enabled = false;
            GetComponent<MeshRenderer> ().enabled = false;

            for (int i = 0; i < particleCount; i += 1) {
                GameObject clone = Object.Instantiate (particles);
                Vector3 noise = Random.onUnitSphere;
                // Each clone starts on a sphere of radius localScale.x around the cube, and the
                // next line puts it back on the cube's z plane.
                clone.transform.position = transform.position + noise * transform.localScale.x;
                clone.transform.position = new Vector3 (clone.transform.position.x, clone.transform.position.y, transform.position.z);
                clone.transform.localScale = new Vector3 (particleSize, particleSize, particleSize);
                clone.GetComponentInChildren<Rigidbody> ().velocity = noise * explosionForce + GetComponent<Rigidbody>().velocity;
                clone.GetComponentInChildren<MeshRenderer> ().material.mainTexture = GetComponent<MeshRenderer> ().material.mainTexture;
                // Randomize timeToLife for flowing particle
                clone.GetComponentInChildren<DieWithAnim> ().timeToLife *= Random.Range (0.9f, 1.1f);
                clone.SetActive (true);

            }
            Die ();
            exploded = true;
        }
    }

}
