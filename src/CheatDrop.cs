/*
 * A pickup that, on first contact with the player, pauses the game and opens a dialog. If any
 * cheat is active, the dialog offers the ResetCheats entry; otherwise it shows cheatName and
 * unlocks it. CloseDialog plays the dialog's exit, resumes time, and destroys the pickup after the
 * collect particles' duration through Invoker's delayed call. A pickup whose cheat is already
 * unlocked removes itself at Start, unless alwaysActive is set.
 */
using UnityEngine;

public class CheatDrop : Invoker
{
    public GameObject collider;
    public ParticleSystem colliderParticles;
    public GameObject dialog;
    public GameObject collectParticles;
    public GameObject cheatParticles;
    public string cheatName;
    public bool alwaysActive;
    private bool collected;

    void Start()
    {
        if (CheatList.IsCheatUnlocked(cheatName) && !alwaysActive)
        {
            // Destroy is deferred to the end of the frame, so the lines below still run for this
            // object.
            DestroyObject();
        }

        dialog.SetActive(false);
        collectParticles.SetActive(false);
    }

    void Update()
    {
        // Calls the parent Update so that Invoker's per-frame work still runs.
        base.Update();
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            if (!collected)
            {
                Collect();
            }
        }
    }

    private void Collect()
    {
        // collected keeps a second trigger entry from collecting the pickup twice.
        collected = true;
        // timeScale 0 freezes scaled time while the dialog is open; CloseDialog sets it back to 1.
        Time.timeScale = 0f;
        GetComponent<BoxCollider2D>().enabled = false;
        GetComponent<Animator>().SetTrigger("Collect");
        var colliderParticlesEmmission = colliderParticles.emission;
        colliderParticlesEmmission.enabled = false;
        dialog.SetActive(true);

        // While a cheat is on, nothing is unlocked; the dialog offers the reset instead.
        if (CheatList.IsAnyCheatActive())
        {
            dialog.GetComponent<CheatDropDialog>().SetCheat(CheatList.GetCheat("ResetCheats"));
            dialog.GetComponent<CheatDropDialog>().SetTitleAndDescription("NO CHEAT!", "Disable cheats and restart level to unlock more!");
            cheatParticles.SetActive(true);
        } else
        {
            dialog.GetComponent<CheatDropDialog>().SetCheat(CheatList.GetCheat(cheatName));
            
            CheatList.UnlockCheat(cheatName);
            collectParticles.SetActive(true);
        }
    }

    public void CloseDialog()
    {
        dialog.GetComponent<Animator>().SetTrigger("Exit");
        // The wait is the particle system's duration, so the object outlives the collect effect.
        InvokeDelayed(DestroyObject, collectParticles.GetComponent<ParticleSystem>().main.duration);
        
        Time.timeScale = 1f;
    }

    private void DestroyObject()
    {
        Destroy(gameObject);
    }
}
