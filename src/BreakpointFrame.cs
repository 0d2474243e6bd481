/*
 * Makes a UI Image blink between a red sprite and a blue sprite, swapping every rate seconds of
 * unscaled time, so the blinking goes on even when timeScale is 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class BreakpointFrame : MonoBehaviour
{
    public float rate = 0.5f;
    public Sprite redImage;
    public Sprite blueImage;
    private float currTime;
    private Image image;
    private float lastTime;

    // Start is called before the first frame update
    void Start()
    {
        image = GetComponent<Image>();
        lastTime = Time.unscaledDeltaTime;
    }

    void Update()
    {
        lastTime = Time.unscaledDeltaTime;
        currTime -= Time.unscaledDeltaTime;
        // currTime starts at 0, so the first Update swaps at once. On a swap, any sprite other
        // than redImage becomes red.
        if (currTime <= 0)
        {
            ToggleSprite();
            currTime = rate;
        }
    }

    private void ToggleSprite()
    {
        if (image.sprite == redImage)
        {
            image.sprite = blueImage;
        } else
        {
            image.sprite = redImage;
        }
    }
}
