/*
 * Every rate seconds of unscaled time, picks a new random message and scrolls the ScrollRect from
 * top to bottom. When the scroll reaches the bottom, the shown text is copied into staticText and
 * the view jumps back to the top.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class ScrollMessageHandler : MonoBehaviour
{
    RandomMessage randomMessage;
    public TextMeshProUGUI staticText;

    string currMessage;

    public ScrollRect scrollRect;

    public float rate = 1f;
    float currTime;

    public float scrollSpeed = 1f;

    bool scrolling;
    // Start is called before the first frame update
    void Start()
    {
        randomMessage = GetComponentInChildren<RandomMessage>();
        // Starting at rate makes the first message appear on the first frame.
        currTime = rate;
    }

    void SlideInRandom()
    {

        randomMessage.ShowRandomMessage();
        currMessage = randomMessage.GetText();

        scrolling = true;

        scrollRect.verticalNormalizedPosition = 1f;
    }

    void EnableScrolling()
    {
        scrolling = true;
    }

    // Update is called once per frame
    void Update()
    {
        currTime += Time.unscaledDeltaTime;

        if (currTime >= rate)
        {
            scrollRect.verticalNormalizedPosition = 1f;
            SlideInRandom();
            currTime = 0f;
        }

        if (scrolling)
        {
            // The step fraction is divided by the current position, so the scroll speeds up near
            // the bottom. With a 0.02 s frame and scrollSpeed 1, position 1 moves to 0.98, while
            // position 0.1 moves to 0.08 in the same frame time.
            float scrollPos = Mathf.Lerp(scrollRect.verticalNormalizedPosition, 0f, Time.unscaledDeltaTime * scrollSpeed/scrollRect.verticalNormalizedPosition);
            if (scrollPos <= 0.01f)
            {
                staticText.text = randomMessage.gameObject.GetComponent<TextMeshProUGUI>().text;
                scrollPos = 1f;
                scrolling = false;
            }
            scrollRect.verticalNormalizedPosition = scrollPos;
        }
    }

    private void OnDestroy()
    {
       // Leaves the view at the top when this component is destroyed.
       scrollRect.verticalNormalizedPosition = 1f;
    }
}
