/*
 * Shows a help panel with a title, image and description taken from a named HelpSet, starting with
 * the "Start" set. Any mouse scroll switches to the "Zoom" set, and TriggerEnabled also plays the
 * highlight animation.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class ContextHelp : MonoBehaviour
{
    public TextMeshProUGUI title;
    public Image image;
    public TextMeshProUGUI description;
    public HelpSet[] helpSets;

    private Animator anim;
    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animator>();
        SetContextHelpValues(GetSetByName("Start"));
    }

    // Update is called once per frame
    void Update()
    {
        if(Input.mouseScrollDelta.magnitude != 0)
        {
            // Runs on every frame with scroll input, so the highlight restarts while scrolling
            // continues.
            TriggerEnabled(GetSetByName("Zoom"));
        }
    }

    public void TriggerEnabled(HelpSet helpSet)
    {
        SetContextHelpValues(helpSet);
        anim.Play("ContextHelpHighlight");
    }

    void SetContextHelpValues(HelpSet set)
    {
        title.text = set.title;
        image.sprite = set.image;
        description.text = set.description;
    }
    HelpSet GetSetByName(string name)
    {
        foreach (var set in helpSets)
        {
            if(set.name == name)
            {
                return set;
            }
        }
        // A missing name yields null, which SetContextHelpValues then dereferences.
        return null;
    }
}
