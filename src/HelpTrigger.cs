/*
 * Passes its HelpSet to the ContextHelp panel whenever a Player-tagged collider enters the
 * trigger, and replays the highlight on every entry.
 */
using UnityEngine;

public class HelpTrigger : MonoBehaviour
{
    public ContextHelp ch;
    public HelpSet helpSet;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.CompareTag("Player"))
        {
            ch.TriggerEnabled(helpSet);
        }
    }
}
