/*
 * Coordinates the level's flow: it listens for the player's death and win, reapplies cheat effects
 * on every CheatList event, opens the pause menu on Escape and toggles context help on Ctrl+H.
 * Pausing sets Time.timeScale to 0 and shows the breakpoint frame, and an open menu switches the
 * camera into scroll-through-level mode. Winning computes the score once, then shows either the
 * high-score name dialog or the win screen over the menu. Hiding the menu waits for its exit
 * animation through the Invoker's delayed call, and only DoHideMenu unpauses.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Events;
using TMPro;

public class GameController : Invoker
{
    public GameObject player; // player object, used to interact with te PlayerMovement script
    public GameObject menu; // pause menu
    public GameObject winScreen; // win-screen showing retry and next level button
    public GameObject looseScreen; // show retzry button
    public GameObject contextHelp; // floating text containing a description, for example describing the camera when the player scrolled the mouse
    public Highscore highscore; // stores old highscores
    public GameObject highscoreDialog;  // popups asking the user his name
    public KudosController kudosCounter; // used to get and update the current amount of collected kudos
    public TimeController timeCounter; // used to get and update the current amount of time played until finish
    public CameraController mainCamera; // used to give vertical position to locator (the blue frame around the character when the menu is open)
    public GameObject breakpointFrame; // locator 
    public GameObject bottomCollider;   // the lava collider at the bottom of the level
    public GameObject winParticles; // particles shooting out at the finish line (warp core?)
    public PhysicsMaterial2D bouncyMaterial; // bouncy material from cheats
    [HideInInspector] public bool paused; // game paused? used to deactivate charactercontrol during menu-control
    private bool levelComplete; // character reached the finish line
    private bool gameOver; // level done or died
    private string highscoreDialogText = ""; // name if in new highscore table dialog
    private int score;  // the final score
    private System.Collections.Generic.List<BoxCollider2D> superBouncyColliders; // list of collider which should have a bouncy material on (only for cheats)
    private System.Collections.Generic.List<PhysicsMaterial2D> superBouncyMaterials; // contains old materials


    void Start()
    {
        player.GetComponent<PlayerMovement>().OnPlayerDied.AddListener(PlayerDied); // called when player dies, show lost screen
        player.GetComponent<PlayerMovement>().OnPlayerWon.AddListener(PlayerWon); // called when player got to th efinish, apditeh ighscores and ask to retry or play next level

        CheatList.LoadList();
        CheatList.cheatsUpdateEvent.AddListener(CheckForCheats);
        CheckForCheats();

        // Puts the scene in a known state at load: menu, win screen and dialog hidden, timeScale 1
        // and the camera following the player.
        HideMenu();
    }
    private void CheckForCheats()
    {
        
        if (CheatList.GetCheatValue("bouncy"))
        {
            bottomCollider.GetComponent<KillOnTrigger>().killAll = false;
        }
        else
        {
            bottomCollider.GetComponent<KillOnTrigger>().killAll = true;
        }

        if (CheatList.GetCheatValue("particles"))
        {
            winParticles.SetActive(true);
        }
        else
        {
            winParticles.SetActive(false);
        }

        if (CheatList.GetCheatValue("superbounce"))
        {
            SetSuperBouncy(true);
        }
        else
        {
            SetSuperBouncy(false);
        }

    }

    void Update()
    {
        // Needed for the delayed DoHideMenu that HideMenu schedules.
        base.Update();      // update invoker to do delayed action

        // Escape is ignored once the level is won, the player is dead or a result screen is open.
        if (Input.GetKeyDown(KeyCode.Escape) 
            && !winScreen.activeSelf && ! looseScreen.activeSelf && !levelComplete  && !player.GetComponent<PlayerMovement>().dead) // only open menu if no other screen is active
        {
            ToggleMenu();
        }

        // Control must be held while H is pressed in this frame.
        bool controlKey = Input.GetKey(KeyCode.LeftControl);
		bool hKey = Input.GetKeyDown(KeyCode.H);

        if (controlKey && hKey)
        {
            ToggleContextHelp();
        }
    }
    public void ToggleContextHelp()
    {
        contextHelp.SetActive(!contextHelp.activeSelf);
    }
    public void ToggleMenu()
    {
        if (!menu.activeSelf)
            ShowMenu();
        else
            HideMenu();

        // When closing, the menu stays active during its exit animation, so this pauses again and
        // the game stays paused until DoHideMenu runs.
        PauseGame(menu.activeSelf);
    }

    public void PlayerDied()
    {
        ShowLooseScreen();
        gameOver = true;
    }

    public void PlayerWon()
    {
        // Guards against a second win call; gameOver is still set below each time.
        if (!levelComplete)
        {
            PauseGame(true);
            levelComplete = true;

            // The timer stops, so the score, IsHighscore and the saved entry get the same kudos count
            // and elapsed time.
            timeCounter.stopCounting = true;
            score = highscore.CalculateScore(kudosCounter.GetAmount(), timeCounter.currTime);

            winParticles.SetActive(true);

            // updatable highscore
            if (highscore.IsHighscore(kudosCounter.GetAmount(), timeCounter.currTime))
            {
                // ask for username
                ShowMenu();
                // ShowMenu has already paused the game and hidden the win screen.
                highscoreDialog.SetActive(true);
            }
            else
            {
                // only display score screen
                if (!menu.activeSelf)
                {
                    // ShowMenu hides the win screen, so it must run before ShowWinScreen.
                    ShowMenu();
                    ShowWinScreen(true);
                }
            }
            
            
        }
        gameOver = true;
    }

    private void ShowHighscoreDialog()
    {
        highscoreDialog.SetActive(true);
    }

    public void HighscoreDialogNameChanged()
    {
        highscoreDialogText = highscoreDialog.GetComponentInChildren<TMP_InputField>().text;
    }

    public void HighscoreDialogOK()
    {
        // An empty name skips adding an entry, but the dialog still closes.
        if (highscoreDialogText != "")
        {
            highscore.AddEntry(highscoreDialogText, kudosCounter.GetAmount(), timeCounter.currTime);
            highscore.UpdateTable();
        }
        highscoreDialog.SetActive(false);
    }
    public void HighscoreDialogClose()
    {
        highscoreDialog.SetActive(false);
    }
    private void ShowWinScreen(bool show)
    {
        PauseGame(true);
        winScreen.SetActive(show);
    }
    private void ShowLooseScreen()
    {
        PauseGame(true);
        looseScreen.SetActive(true);
    }

    public void PauseGame(bool pause)
    {
        if (pause)
        {
            // CameraController's scroll mode uses unscaled time, so the camera keeps moving while
            // this is 0.
            Time.timeScale = 0;
            breakpointFrame.SetActive(true);
        }
        else
        {
            Time.timeScale = 1;
            breakpointFrame.SetActive(false);
        }

        paused = pause;
    }

    public void ExitGame()
    {
        Application.Quit();
    }

    public void ReloadLevel()
    {
        GameObject.Find("SceneManager").GetComponent<SceneTransitions>().ExitScene(SceneManager.GetActiveScene().name);
    }

    public void HideMenu()
    {
        if (menu.activeSelf)
        {
            menu.GetComponent<Animator>().SetTrigger("Exit");
            // The delay is the length of the animator state read in the same frame the trigger is
            // set.
            InvokeDelayed(DoHideMenu, menu.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).length);
        }
        else
            DoHideMenu();
    }

    void DoHideMenu()
    {
        menu.SetActive(false);
        winScreen.SetActive(false);
        highscoreDialog.SetActive(false);
        PauseGame(false);
        // Returns the camera to following the player.
        mainCamera.scrollCameraThroughLevel = false;
    }

    public void ShowMenu()
    {
        PauseGame(true);
        menu.SetActive(true);
        winScreen.SetActive(false);
        mainCamera.scrollCameraThroughLevel = true;
    }

    public void ShowMainMenu()
    {
        GameObject.Find("SceneManager").GetComponent<SceneTransitions>().ExitScene("GameMenu");
    }
    public int GetScore()
    {
        return score;
    }

    public void ShowHelp()
    {
        GameObject.Find("SceneManager").GetComponent<SceneTransitions>().ExitScene("HelpMenu");
    }

    public void PauseMenuClosed()
    {
        if (gameOver)
        {
            // After a win or a death, closing the menu leaves for the main menu instead of
            // resuming.
            ShowMainMenu();
        }
        else
        {
            ToggleMenu();
        }
    }

    public void HideWinScreen()
    {
        ShowWinScreen(false);
    }

    // see cheats
    public void SetSuperBouncy(bool setBouncy)
    {
        // Every load of the cheat list calls this again: old materials are recorded only once, and
        // given back only once.
        if (setBouncy == (superBouncyColliders != null))
            return;
        if(setBouncy)
        {
            // initi
            superBouncyColliders = new System.Collections.Generic.List<BoxCollider2D>();
            superBouncyMaterials = new System.Collections.Generic.List<PhysicsMaterial2D>();

            // Only colliders present at this moment are changed, and each original material is
            // stored in a parallel list at the same index.
            foreach (BoxCollider2D collider in FindObjectsOfType<BoxCollider2D>())
            {
                if (!collider.isTrigger)   // do not modify triggers, otherwise they will become solid
                {
                    superBouncyColliders.Add(collider);
                    superBouncyMaterials.Add(collider.sharedMaterial);
                    collider.sharedMaterial = bouncyMaterial;
                }
            }
        }
        else
        {
            // reset super bounce
            if (superBouncyColliders != null)   // if the colliders do not exist, this has never been called
            {
                int i = 0;
                foreach (BoxCollider2D collider in superBouncyColliders)
                {
                    // Pairs each collider with its original material by its position in the two
                    // lists.
                    collider.sharedMaterial = superBouncyMaterials[i];
                    i++;
                }
                superBouncyColliders = null;
            }
        }
    }
}
