/*
 * Shows a message in the TextMeshProUGUI on this object and replaces it every duration seconds
 * while regenerate is set. With randomize on, each pick comes from the rare list rareTextChance
 * percent of the time and otherwise from the normal list. With randomize off, it steps through
 * messages in order. Timing uses unscaled time, so it keeps running while Time.timeScale is 0,
 * which SceneTransitions sets during transitions.
 */
using UnityEngine;
using TMPro;

public class RandomMessage : MonoBehaviour
{
    public bool regenerate = true;
    /// <summary>
    /// Seconds between messages, counted in unscaled time.
    /// </summary>
    public float duration = 500f;
    /// <summary>
    /// Percent chance tested against an integer from 0 to 99. A value of 50 matches 50 of the 100
    /// outcomes, 0 never matches and 100 always does.
    /// </summary>
    [Range(0f,100f)]
    public float rareTextChance = 50f;
    public bool randomize = true;

    private float currTime;
    private TextMeshProUGUI text;
    private string[] messages = { 
        "Thank you for playing!", 
        "Toggle ContextHelp with Ctrl+H.", 
        "Look for hidden VIs to enter.", 
        "Don't press Left/Right when landing for more precision. You'll stop without sliding.",
        "Move Physics Objects to reach impossible positions.",
        "Most Comments and Scripting VIs can be dragged by mouse.",
        "Stand on a draggable object and drag it slightly to move with it.",
        "Move some objects with Mouse",
        "Use vertically moving objects as a Jump-Boost!",
        "Apply downward force with down-key while in the air",
        "Use ASDW or Arrowkeys to move. Jump with Up and Enter SubVIs with Down.",
        "You can still jump after you slided off of a platform.",
        "Play the Tutorial or read the Help if you have problems.",
        "Some objects seem static due to zero gravity. If you hit them they will move."
    };

    private string[] rareMessages = {
        "Dr.Q Loves You!",
        "LabVIEW is Fun! <3",
        "Send me your feedback via E-Mail!",
        "Does it Zoom?!",
        "Whut?!",
        "Don't worry, I also had problems with my CLAD!",
        "Advanced Architectures?! I do Code&Fix!",
        "Why so serious?!",
        "I'm a software developer, I'm developing, and I'm here to Paaarty!",
        "'Wouldnt it be cool if I could stack that sequence structure?' - no one ever",
        "I'll have spaghetti for lunch!"
    };
    /// <summary>
    /// Index of the next message in ordered mode; it wraps back to 0 after the last one.
    /// </summary>
    private int counter = 0;
    float lastTime;
    // Start is called before the first frame update
    void Start()
    {
        // Seeds lastTime so the first measured delta is close to zero.
        lastTime = Time.unscaledTime;
        text = GetComponent<TextMeshProUGUI>();
    }

    // Update is called once per frame
    void Update()
    {
        if (regenerate)
        {
            // The delta is measured by hand from unscaledTime because Time.deltaTime is scaled by
            // timeScale and would be 0 while paused.
            float dT = Time.unscaledTime - lastTime;
            lastTime = Time.unscaledTime;

            // check if time is over, then show
            if (currTime <= 0)
            {
                // currTime starts at 0, so the first Update shows a message at once.
                ShowRandomMessage();
                currTime = duration;
            }
            else
                currTime -= dT;
        }
    }

    /// <summary>
    /// Updates ui text component
    /// will show randomnized message/follow the array
    /// </summary>
    public void ShowRandomMessage()
    {
        if (randomize) text.text = GetRandomMessageString();
        else
        {
            text.text = messages[counter];
            counter++;
            if (counter >= messages.Length) counter = 0;
        }
    }

    /// <summary>
    /// Get new random message
    /// </summary>
    /// <returns></returns>
    public string GetRandomMessageString()
    {
        string msg;
        if (Random.Range(0, 100) < rareTextChance)
            msg = rareMessages[Random.Range(0, rareMessages.Length)];
        else
        {
            msg = messages[Random.Range(0, messages.Length)];
        }
        return msg;
    }

    public string GetText()
    {
        return text.text;
    }
}
