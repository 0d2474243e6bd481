/*
 * A projectile that, on a physical collision, hides its sprite and idle particles, plays its death
 * particles and destroys itself once their duration has passed. If the object it hits has a
 * DeathObject, that object's Die is called as well.
 */
using UnityEngine;

public class KillDrop : MonoBehaviour
{

    public GameObject sprite;
    public GameObject staticParticles;
    public GameObject dieParticles;

    // Start is called before the first frame update
    void Start()
    {
        dieParticles.SetActive(false);
        staticParticles.SetActive(true);
        sprite.SetActive(true);
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnCollisionEnter2D(Collision2D collision) {
        Die();
        if (collision.gameObject.GetComponent<DeathObject>() != null) {
            collision.gameObject.GetComponent<DeathObject>().Die();
        }   
    }

    private void Die() {
        staticParticles.SetActive(false);
        sprite.SetActive(false);
        dieParticles.SetActive(true);
        Invoke("DestroyObject", dieParticles.GetComponent<ParticleSystem>().main.duration);
    }

    private void DestroyObject() {
        Destroy(this.gameObject);
    }

}
