using System;
using UnityEngine;

public class GravityFloor : MonoBehaviour {
    public float delay;
    public float deathDelay;

    // Unity Start
    void Start () {
        GetComponent<Rigidbody2D> ().bodyType = RigidbodyType2D.Static;
    }

    // Unity Update (Called once per frame)
    void Update () {

    }

    // Called when an 2D Object, touches 2D Collider with Flag Trigger
    private void OnTriggerEnter2D (Collider2D collision) {
        // Start falling after a delay when touched by a non-trigger collider
        if (collision.isTrigger == false) {
            Invoke ("SetDynamic", delay);
        }
    }

    // Set mode for Rigidody2D - Dynamic(Affected by gravity)
    private void SetDynamic () {
        GetComponent<Rigidbody2D> ().bodyType = RigidbodyType2D.Dynamic;
    }
}
