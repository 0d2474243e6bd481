/*
 * Slides a cheat message panel out by slideDistance along x, holds it there for lifeTime seconds,
 * then slides it back and destroys it. Start shows the canvas and copies CheatMenu's
 * currentCheatMessage into its text, so the menu must set that message before this Start runs.
 * Update eases the Rigidbody toward the current target with SmoothDamp.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class CheatDisplaySlider : MonoBehaviour
{
    [HideInInspector]
    public string messageText;

    public float lifeTime = 10f;
    public float slideSpeed = 1f;
    public float slideDistance = 1f;

    public GameObject canvas;
    public CheatMenu cheatMenu;

    private Rigidbody rb;
    private Vector3 originalPos;
    
    private bool slidingIn = true;
    private Vector3 smoothVelocity; // kept between frames


    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody>();
        originalPos = rb.position;
        canvas.SetActive(true);
        canvas.GetComponentInChildren<TextMeshProUGUI>().text = cheatMenu.currentCheatMessage;
    }

    // Update is called once per frame
    void Update()
    {
        Vector3 toMove = new Vector3();
        if (slidingIn)
        {
            toMove = originalPos + new Vector3(slideDistance, 0, 0);
        } else
        {
            toMove = originalPos;
        }
        
        // The smooth time is deltaTime times slideSpeed, so a larger slideSpeed makes the slide
        // slower.
        rb.MovePosition(Vector3.SmoothDamp(rb.position, toMove, ref smoothVelocity, Time.deltaTime * slideSpeed));

        lifeTime -= Time.deltaTime;
        if (lifeTime <= 0)
        {
            slidingIn = false;
        }

        if (!slidingIn)
        {
            // The panel is destroyed only on the way back, once it is within 0.1 of its starting
            // position.
            if ((rb.position - originalPos).magnitude <= 0.1 )
            {
                Destroy(gameObject);
            }
        }
    }
}
