/*
 * Fires bullet clones from the muzzle, the first child of the barrel, which is this object's first
 * child. With autoShoot set it fires once every rate seconds. Shoot pushes each bullet along the
 * barrel's up direction plus random angular noise, scaled by strength. With enableMovement the
 * barrel also sweeps back and forth around the gun's rotation.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class Gun : MonoBehaviour {
    public GameObject bullet;
    public bool autoShoot = true;
    public float rate = 0.5f;
    public float strength = 10f;
    public float precision = 1f;

    public float speed = 1;

    public bool enableMovement;
    public float openAngle=20;

    private Transform barrelTrans;

    private float timeCounter;

    private float currTime;

    // Start is called before the first frame update
    void Start() {
        barrelTrans = transform.GetChild(0);
    }

    // Update is called once per frame
    void Update() {

        if (autoShoot && timeCounter <= 0) {
            Shoot();
            timeCounter = rate;
        }else {
            timeCounter -= Time.deltaTime;
        }
        if (enableMovement)
            MoveBarrel();

    }

    public void Shoot() {
        // Calculate force
        Vector2 force = (new Vector2(barrelTrans.up.x, barrelTrans.up.y) + AddNoiseOnAngle( -precision, precision)) * strength;
        // Spawn new bullet
        GameObject clone = Instantiate(bullet, transform);
        clone.transform.position = barrelTrans.GetChild(0).position;
        clone.GetComponent<Rigidbody2D>().AddForce(force);
    }

    /// <summary>
    /// The range bounds are degrees, and each random angle becomes its sine. With precision 1, each
    /// axis gains at most about 0.017 before scaling by strength.
    /// </summary>
    Vector2 AddNoiseOnAngle(float min, float max) {
        float xAxis = UnityEngine.Random.Range(min, max);
        float yAxis = UnityEngine.Random.Range(min, max);
        return new Vector3(Mathf.Sin(2.0f * Mathf.PI * xAxis / 360.0f), Mathf.Sin(2.0f * Mathf.PI * yAxis / 360.0f));
    }

    public void MoveBarrel() {
        currTime += Time.deltaTime * speed;
        while (currTime >= (2.0f * Mathf.PI)) {
            if (currTime >= (2.0f * Mathf.PI)) {
                currTime -= (2.0f * Mathf.PI);
            }
        }
        // currTime is a phase in radians kept below 2π, so the barrel swings between -openAngle
        // and +openAngle degrees, one full cycle every 2π / speed seconds.
        float angle = Mathf.Sin(currTime) * openAngle;
        barrelTrans.rotation = Quaternion.AngleAxis(angle, barrelTrans.forward) * transform.rotation;
    }
}
