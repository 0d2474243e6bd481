/*
 * Plays the loaded Level1 through the host and checks its scripts end to end. This covers
 * movement, cheats, pause and death, scene buttons, enemies, the tunnel, high scores and delayed
 * calls. The constructor keeps the controller, the player and the player's body for the tests.
 * Input goes through the host's axis, button and key setters, or as trigger and collision messages
 * sent directly, and Example.Play or Frames advance time before state is read back.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// What needs a whole level, built by the example's own code.
public class LevelTests : EngineTest
{
    private readonly GameController controller;
    private readonly GameObject player;
    private readonly Rigidbody2D body;

    public LevelTests()
    {
        Example.AddScenes();
        SceneManager.LoadScene("Level1");
        // 0.1 s of play lets every object in the level start before a test reads it.
        Example.Play(0.1f);
        controller = Example.controller;
        player = Example.player;
        body = player.GetComponent<Rigidbody2D>();
    }

    /// <summary>
    /// Submits a command the way a player does: the console text is set, then Return is held for
    /// one frame.
    /// </summary>
    private void Type(TMP_InputField field, string text)
    {
        field.text = text;
        Press(KeyCode.Return);
    }

    [Fact]
    public void ThePlayerRunsTurnsJumpsAndIsCarried()
    {
        // Full right input for 1 s reaches a speed of 5, with the player ending between x 4 and 5.
        Input.SetAxis("Horizontal", 1);
        Example.Play(1);
        Assert.Equal(5, body.velocity.x, 3);
        Assert.InRange(player.transform.position.x, 4, 5);

        Input.SetAxis("Horizontal", -1);
        Example.Play(0.1f);
        Assert.Equal(-1, player.transform.localScale.x);

        // The jump follows half a second without input. Holding Jump for three frames gives an
        // upward speed between 6.5 and 7 and sets the animator's Jump flag.
        Input.SetAxis("Horizontal", 0);
        Example.Play(0.5f);
        Input.SetButton("Jump", true);
        Example.Play(0.06f);
        Assert.InRange(body.velocity.y, 6.5f, 7);
        Assert.True(player.GetComponent<Animator>().GetBool("Jump"));
        Input.SetButton("Jump", false);

        // The platform is placed under the player and moved 0.06 per 0.02 s frame, which is 3
        // units per second. After 50 steps the carried player's horizontal speed matches that 3.
        var platform = Make("Platform", player.transform.position.x, -0.5f);
        platform.AddComponent<CatchPlayer>();
        Example.Play(2);
        Enter(platform, player.GetComponent<BoxCollider2D>());
        for (int i = 0; i < 50; i++)
        {
            platform.transform.position += new Vector3(0.06f, 0, 0);
            platform.SendMessage("OnTriggerStay2D", player.GetComponent<BoxCollider2D>());
            Example.Play(0.02f);
        }
        Assert.Equal(3, body.velocity.x, 1);
    }

    [Fact]
    public void ATypedCheatIsActivatedAndTheListStoredBack()
    {
        // Typing the cheat both activates and unlocks it, and the whole list is written back as
        // JSON under the CheatList pref.
        Type(Example.cheatMenu.GetComponentInChildren<TMP_InputField>(), "JumpBoost");

        Assert.Equal(1, PlayerPrefs.GetInt("jumpboost"));
        Assert.Contains("{\"name\":\"jumpboost\",\"description\":\"Jumps one and a half times as high.\",\"unlocked\":true}", PlayerPrefs.GetString("CheatList"));
    }

    [Fact]
    public void EscapeOpensThePauseMenuAndEscapeAgainClosesItAfterItsExitAnimation()
    {
        // Pausing sets time scale 0, shows the menu and the breakpoint frame, and starts the
        // camera scroll. Over 0.6 s the frame's sprite and the camera position still change, even
        // though time scale is 0.
        Press(KeyCode.Escape);
        Assert.Equal(0, Time.timeScale);
        Assert.True(controller.menu.activeSelf && controller.breakpointFrame.activeSelf && controller.mainCamera.scrollCameraThroughLevel);
        var frame = controller.breakpointFrame.GetComponent<UnityEngine.UI.Image>();
        var sprite = frame.sprite;
        float x = controller.mainCamera.transform.position.x;
        Frames(0.6f);
        Assert.NotEqual(sprite, frame.sprite);
        Assert.NotEqual(x, controller.mainCamera.transform.position.x);

        // The second Escape sets the menu's Exit flag and restores time scale 1. The menu and the
        // paused state are cleared within that same frame.
        Press(KeyCode.Escape);
        Assert.True(controller.menu.GetComponent<Animator>().GetBool("Exit"));
        Assert.Equal(1, Time.timeScale);
        Assert.False(controller.menu.activeSelf || controller.paused);

        // Control stays held while H is pressed, and that combination shows the context help.
        Input.SetKey(KeyCode.LeftControl, true);
        Press(KeyCode.H);
        Assert.True(controller.contextHelp.activeSelf);
    }

    [Fact]
    public void AfterADeathClosingTheMenuLeavesForTheGameMenuAndTheButtonsLeaveTheLevel()
    {
        var scenes = GameObject.Find("SceneManager");
        // After a death, closing the pause menu leads to GameMenu once the transition reports that
        // its exit animation has finished.
        controller.PlayerDied();
        controller.PauseMenuClosed();
        scenes.SendMessage("OnAnimationFinish");
        Assert.Equal("GameMenu", SceneManager.GetActiveScene().name);

        // Each button is tried on a freshly loaded Level1. After one frame the controller is read
        // again from Example, because the field cached in the constructor belongs to the first
        // load.
        foreach (var (button, scene) in new (System.Action<GameController>, string)[] { (c => c.ReloadLevel(), "Level1"), (c => c.ShowHelp(), "HelpMenu"), (c => c.ShowMainMenu(), "GameMenu") })
        {
            SceneManager.LoadScene("Level1");
            Example.Play(0.02f);
            button(Example.controller);
            GameObject.Find("SceneManager").SendMessage("OnAnimationFinish");
            Assert.Equal(scene, SceneManager.GetActiveScene().name);
        }
        Example.controller.ExitGame();
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void FallingBelowTheCameraKillsThePlayerAndShowsTheLoseScreenAfterTheParticles()
    {
        // At y -5 the body is below the camera. One frame marks the player dead, hides its sprite,
        // turns off both colliders and spawns the death particles.
        body.position = new Vector2(0, -5);
        Host.Frame(0.02f);
        Assert.True(player.GetComponent<PlayerMovement>().dead);
        Assert.False(player.GetComponent<SpriteRenderer>().enabled || player.GetComponent<BoxCollider2D>().enabled || player.GetComponent<CapsuleCollider2D>().enabled);
        Assert.NotNull(GameObject.Find("DeathParticles(Clone)"));
        // The lose screen waits about 5 s: it is hidden after 4.9 s, shown within the next 0.2 s,
        // and time scale is then 0.
        Frames(4.9f);
        Assert.False(controller.looseScreen.activeSelf);
        Frames(0.2f);
        Assert.True(controller.looseScreen.activeSelf);
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void TheLavaKillsUnlessGodmodeAndFallingObjectsGo()
    {
        // The godmode pref alone decides the bottom collision: at 1 the player survives, at 0 the
        // same contact kills.
        PlayerPrefs.SetInt("godmode", 1);
        Collide(controller.bottomCollider, player.GetComponent<BoxCollider2D>());
        Assert.False(player.GetComponent<PlayerMovement>().dead);
        PlayerPrefs.SetInt("godmode", 0);
        Collide(controller.bottomCollider, player.GetComponent<BoxCollider2D>());
        Assert.True(player.GetComponent<PlayerMovement>().dead);

        // A DeathController removes objects that sit low, here the rock at y -20 and the spike
        // ball moved to (16, -20), within 0.2 s. With timeLimit and timeToLife 1, the one at y 0
        // is still present at 0.2 s and gone by 1.2 s.
        var rock = Make("Rock", 0, -20);
        rock.AddComponent<DeathController>();
        var timed = Make("Timed");
        var limit = timed.AddComponent<DeathController>();
        limit.timeLimit = true;
        limit.timeToLife = 1;
        Example.spikeBall.AddComponent<DeathController>();
        Example.spikeBall.transform.position = new Vector3(16, -20, 0);
        Frames(0.2f);
        Assert.True(rock == null && Example.spikeBall == null && timed != null);
        Frames(1);
        Assert.True(timed == null);
    }

    [Fact]
    public void ReachingTheGoalWithAHighScoreAsksForTheNameAndAddsTheEntry()
    {
        // With five kudos, the name dialog and the menu appear between 2.4 and 2.6 s after
        // reaching the goal.
        Example.kudosCounter.addKudos(5);
        Enter(Example.goal, player.GetComponent<BoxCollider2D>());
        Assert.True(Example.goal.GetComponent<GoalController>().particles.activeSelf);
        Frames(2.4f);
        Assert.False(controller.highscoreDialog.activeSelf);
        Frames(0.2f);
        Assert.True(controller.highscoreDialog.activeSelf && controller.menu.activeSelf);
        // The bounds have the form 5 / sqrt(t) × 1000 for t from 2.62 to 2.58, which is about 3089
        // to 3113.
        Assert.InRange(controller.GetScore(), 5 / Mathf.Sqrt(2.62f) * 1000, 5 / Mathf.Sqrt(2.58f) * 1000);

        controller.highscoreDialog.GetComponentInChildren<TMP_InputField>().text = "Tester";
        controller.HighscoreDialogNameChanged();
        Press(KeyCode.Return);
        Assert.False(controller.highscoreDialog.activeSelf);
        var names = Example.table.GetRows().Select(r => r.GetComponentInChildren<TextMeshProUGUI>().text).ToList();
        // The new entry ranks second among the first three rows, between the two existing entries.
        Assert.Equal(new[] { "Wired", "Tester", "Enix G." }, names.Take(3));
        var entry = Example.table.GetRows()[1].GetComponentsInChildren<TextMeshProUGUI>().Select(t => t.text);
        // A row holds the name, the kudos, the time with three decimals plus " s", and the score.
        // The entry is stored as JSON under Highscore_Level1.
        Assert.Equal(new[] { "Tester", "5", controller.timeCounter.currTime.ToString("0.000") + " s", controller.GetScore().ToString() }, entry);
        Assert.Contains("\"name\":\"Tester\"", PlayerPrefs.GetString("Highscore_Level1"));
    }

    [Fact]
    public void ALowScoreShowsTheWinScreenAndAnEmptyNameAddsNothing()
    {
        // Without kudos the score is 0, so after 2.6 s the win screen shows "0" and no name dialog
        // opens.
        string table = PlayerPrefs.GetString("Highscore_Level1");
        Enter(Example.goal, player.GetComponent<BoxCollider2D>());
        Frames(2.6f);
        Assert.True(controller.winScreen.activeSelf && !controller.highscoreDialog.activeSelf);
        Assert.Equal("0", controller.winScreen.GetComponent<WinScreen>().scoreText.text);

        // The dialog is opened by hand with an empty name. Return closes it, and the stored table
        // stays exactly as before.
        controller.highscoreDialog.SetActive(true);
        Press(KeyCode.Return);
        Assert.Equal(table, PlayerPrefs.GetString("Highscore_Level1"));
        Assert.False(controller.highscoreDialog.activeSelf);
    }

    [Fact]
    public void CheatEffectsFollowEverySaveOfTheList()
    {
        var character = player.GetComponent<CharacterController2D>();
        // Raising maxSpeed keeps the speed caps from hiding what the boosts do.
        character.maxSpeed = new Vector2(100, 1000);
        var floor = GameObject.Find("Floor").GetComponent<BoxCollider2D>();
        foreach (var cheat in new[] { "jumpboost", "speedboost", "particles", "bouncy", "superbounce" })
            CheatList.ActivateCheat(cheat, true);
        // Activating the cheats takes effect without stepping a frame. The player and win
        // particles are shown, the bottom collider's killAll is off, and the floor gets the bouncy
        // material.
        Assert.True(character.particles.gameObject.activeSelf && controller.winParticles.activeSelf);
        Assert.False(controller.bottomCollider.GetComponent<KillOnTrigger>().killAll);
        Assert.Same(controller.bouncyMaterial, floor.sharedMaterial);

        Input.SetAxis("Horizontal", 1);
        Example.Play(1);
        // With the boosts on, the run speed reaches 12, and two frames of Jump give an upward
        // speed of 659 to 660.
        Assert.Equal(12, body.velocity.x, 1);
        Input.SetAxis("Horizontal", 0);
        Input.SetButton("Jump", true);
        Example.Play(0.04f);
        Assert.InRange(body.velocity.y, 659, 660);

        // Turning every cheat off reverses each effect: the floor material goes back to null and
        // killAll is restored.
        CheatList.ActivateAll(false);
        Assert.Null(floor.sharedMaterial);
        Assert.False(character.particles.gameObject.activeSelf || controller.winParticles.activeSelf);
        Assert.True(controller.bottomCollider.GetComponent<KillOnTrigger>().killAll);
    }

    [Fact]
    public void TheSpikeBallFacesJumpsAtAndKillsThePlayerAndDiesToAStomp()
    {
        // From its start position the ball faces left (scale -1) and stays still through 1.1 s.
        // Moved to x -1.5, it faces right and starts moving.
        var ball = Example.spikeBall;
        var playerBox = player.GetComponent<BoxCollider2D>();
        Example.Play(1.1f);
        Assert.Equal(-1, ball.transform.localScale.x);
        Assert.Equal(Vector2.zero, ball.GetComponent<Rigidbody2D>().velocity);
        ball.transform.position = new Vector3(-1.5f, 0, 0);
        Example.Play(1.1f);
        Assert.Equal(1, ball.transform.localScale.x);
        Assert.NotEqual(Vector2.zero, ball.GetComponent<Rigidbody2D>().velocity);

        // A side collision kills the player. Entering the top check is a stomp: it gives 10 kudos,
        // bounces the player up at 5, hides the ball, disables its collider, spawns particles and
        // destroys the ball within 0.12 s.
        Collide(ball, playerBox);
        Assert.True(player.GetComponent<PlayerMovement>().dead);
        Enter(ball.GetComponent<KillObject>().topCheck.gameObject, playerBox);
        Assert.Equal("10 Kudos", Example.kudosCounter.text.text);
        Assert.Equal(5, body.velocity.y);
        Assert.False(ball.GetComponent<SpriteRenderer>().enabled || ball.GetComponent<BoxCollider2D>().enabled);
        Assert.NotNull(GameObject.Find("SpikeBallParticles(Clone)"));
        Frames(0.12f);
        Assert.True(ball == null);
    }

    /// <summary>
    /// Adds a child carrying an EventOnTrigger, the sensor used for each enemy check.
    /// </summary>
    private EventOnTrigger Check(GameObject enemy, string name) => Make(name, 0, 0, enemy).AddComponent<EventOnTrigger>();

    [Fact]
    public void TheWormWalksTurnsKillsAtItsSidesAndDiesToAStomp()
    {
        var worm = Make("Worm", 10, 0, tag: "KillObject");
        var wormBody = worm.AddComponent<Rigidbody2D>();
        wormBody.gravityScale = 0;
        var kill = worm.AddComponent<KillWorm>();
        kill.deathParticles = Example.Particles("WormParticles");
        kill.topCheck = Check(worm, "Top");
        kill.leftCheck = Check(worm, "Left");
        kill.rightCheck = Check(worm, "Right");
        kill.leftLeg = Check(worm, "LeftLeg");
        kill.rightLeg = Check(worm, "RightLeg");
        var floor = GameObject.Find("Floor").GetComponent<BoxCollider2D>();
        // During walk, every frame reports both legs touching the floor. After 1.5 s the worm
        // moves left at 1.
        System.Action<float> walk = seconds => Example.Play(seconds, () =>
        {
            kill.leftLeg.gameObject.SendMessage("OnTriggerStay2D", floor);
            kill.rightLeg.gameObject.SendMessage("OnTriggerStay2D", floor);
        });

        walk(1.5f);
        Assert.Equal(-1, wormBody.velocity.x);
        // A contact on the right check turns the worm, so it moves right at 1 with scale 1. After
        // 0.6 s without leg contacts, it moves left again.
        Enter(kill.rightCheck.gameObject, floor);
        walk(0.1f);
        Assert.Equal(1, wormBody.velocity.x);
        Assert.Equal(1, worm.transform.localScale.x);
        Example.Play(0.6f);
        Assert.Equal(-1, wormBody.velocity.x);

        // A side check kills the player. The top check is a stomp worth 10 kudos, and the worm is
        // destroyed within 0.12 s.
        Enter(kill.leftCheck.gameObject, player.GetComponent<BoxCollider2D>());
        Assert.True(player.GetComponent<PlayerMovement>().dead);
        Enter(kill.topCheck.gameObject, player.GetComponent<BoxCollider2D>());
        Assert.Equal("10 Kudos", Example.kudosCounter.text.text);
        Frames(0.12f);
        Assert.True(worm == null);
    }

    [Fact]
    public void TheBirdDropsKillDropsThatKillWhatTheyHitAndDiesToThePlayer()
    {
        // The drop template's parent is inactive, so the template does not run itself. The bird
        // only holds it as killDrop.
        var shelf = Make("Prefabs", active: false);
        var drop = Make("KillDrop", 0, 0, shelf);
        drop.AddComponent<Rigidbody2D>();
        var killDrop = drop.AddComponent<KillDrop>();
        killDrop.sprite = Make("Sprite", 0, 0, drop);
        killDrop.staticParticles = Example.Particles("Static", drop);
        killDrop.dieParticles = Example.Particles("Die", drop);
        var bird = Make("Bird", 10, 3);
        bird.AddComponent<Rigidbody2D>().gravityScale = 0;
        var kill = bird.AddComponent<KillBird>();
        kill.deathParticles = Example.Particles("BirdParticles");
        kill.killDrop = drop;
        kill.topCheck = Check(bird, "Top");
        kill.leftCheck = Check(bird, "Left");
        kill.rightCheck = Check(bird, "Right");

        // After 1.1 s two KillDrop objects are found, and the first has fallen below the bird's
        // height of 3.
        Example.Play(1.1f);
        var drops = Object.FindObjectsOfType<KillDrop>();
        Assert.Equal(2, drops.Length);
        Assert.True(drops[0].transform.position.y < 3);
        // A drop hitting the spike ball hides its sprite, shows its die particles and removes the
        // ball within 0.12 s. The drop itself is gone within about 5 s more.
        Collide(drops[0].gameObject, Example.spikeBall.GetComponent<BoxCollider2D>());
        Assert.False(drops[0].sprite.activeSelf);
        Assert.True(drops[0].dieParticles.activeSelf);
        Example.Play(0.12f);
        Assert.True(Example.spikeBall == null);
        Example.Play(5.1f);
        Assert.True(drops[0] == null);

        // Colliding with the player kills the bird for 10 kudos, and the bird is destroyed within
        // 0.12 s.
        Collide(bird, player.GetComponent<BoxCollider2D>());
        Assert.Equal("10 Kudos", Example.kudosCounter.text.text);
        Example.Play(0.12f);
        Assert.True(bird == null);
    }

    [Fact]
    public void TheConsoleTakesTheListsCommandsButNothingWhilePaused()
    {
        var field = Example.cheatMenu.GetComponentInChildren<TMP_InputField>();
        // An unknown name produces the not-found message. On the next frame a CheatMessage overlay
        // shows that same text.
        Type(field, "nosuchcheat");
        Assert.StartsWith("The Cheat 'nosuchcheat' does not exist.", Example.cheatMenu.currentCheatMessage);
        Host.Frame(0.02f);
        Assert.Equal(Example.cheatMenu.currentCheatMessage, GameObject.Find("CheatMessage(Clone)").GetComponent<OverlayCheatMessage>().description.text);

        // The all-cheats command unlocks and activates every cheat, and resetcheats turns them all
        // off. lockcheats leaves no unlocked entry in the stored list. After resethighscores a
        // Tutorial table exists, but no HelpMenu one.
        Type(field, "supersecretprivatespecialstuff=true");
        Assert.True(CheatList.cheats.All(c => c.IsActive() && c.unlocked));
        Type(field, "resetcheats");
        Assert.False(CheatList.IsAnyCheatActive());
        Type(field, "lockcheats");
        Assert.DoesNotContain("\"unlocked\":true", PlayerPrefs.GetString("CheatList"));
        Type(field, "resethighscores");
        Assert.True(PlayerPrefs.HasKey("Highscore_Tutorial") && !PlayerPrefs.HasKey("Highscore_HelpMenu"));

        // While paused, a typed command is discarded: the field is emptied and godmode stays 0.
        Press(KeyCode.Escape);
        Type(field, "godmode");
        Assert.Equal("", field.text);
        Assert.Equal(0, PlayerPrefs.GetInt("godmode"));
    }

    [Fact]
    public void CrouchOnATunnelMovesThePlayerToItsTargetAndGivesMovementBack()
    {
        // The tunnel is at x 3 and its exit at (20, 5). One frame lets it start before the player
        // enters.
        var tunnel = Make("Tunnel", 3);
        var controller = tunnel.AddComponent<TunnelController>();
        Example.Particles("TunnelParticles", tunnel, true);
        controller.target = Make("TunnelExit", 20, 5);
        controller.mask = Make("Mask", active: false);
        controller.templateMask = Make("TemplateMask", active: false);
        Host.Frame(0.02f);
        Enter(tunnel, player.GetComponent<BoxCollider2D>());
        // One frame of Crouch inside the tunnel moves the player to the exit plus 0.5 in y and
        // leaves the camera at y 0. It also locks movement, shows the mask, plays PlayerOutTunnel
        // and clones the template mask. The next frame undoes the lock, the mask and the clone.
        Input.SetButton("Crouch", true);
        Host.Frame(0.02f);
        Assert.Equal(new Vector3(20, 5.5f, 0), player.transform.position);
        Assert.Equal(0, GameObject.Find("Main Camera").transform.position.y);
        Assert.True(player.GetComponent<PlayerMovement>().disableMovement && controller.mask.activeSelf);
        Assert.True(player.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("PlayerOutTunnel"));
        Assert.NotNull(GameObject.Find("TemplateMask(Clone)"));
        Host.Frame(0.02f);
        Assert.False(player.GetComponent<PlayerMovement>().disableMovement || controller.mask.activeSelf);
        Assert.Null(GameObject.Find("TemplateMask(Clone)"));
    }

    [Fact]
    public void AStompComesOncePerFlightWallsStopPushingAndJumpsAreBufferedAndCooledDown()
    {
        // Movement is disabled and the body is kinematic, so gravity leaves the velocity alone
        // between the direct Move calls. The helper zeroes the velocity first and presses jump
        // only on its first call.
        var character = player.GetComponent<CharacterController2D>();
        character.maxSpeed = new Vector2(5, 1000);
        player.GetComponent<PlayerMovement>().disableMovement = true;
        body.bodyType = RigidbodyType2D.Kinematic;
        System.Action<int, bool, bool> move = (steps, crouch, jump) =>
        {
            body.velocity = Vector2.zero;
            for (int i = 0; i < steps; i++)
                character.Move(0, crouch, jump && i == 0);
        };

        // A crouch in the air stomps at -10, but a repeated crouch gives 0. One call without
        // crouch lets the next crouch stomp again.
        move(1, true, false);
        Assert.Equal(-10, body.velocity.y);
        move(1, true, false);
        Assert.Equal(0, body.velocity.y);
        move(1, false, false);
        move(1, true, false);
        Assert.Equal(-10, body.velocity.y);

        // With a wall reported on the right, moving right gives no horizontal speed, while moving
        // left still does.
        character.SideCheck("right", true);
        body.velocity = Vector2.zero;
        character.Move(0.5f, false, false);
        Assert.Equal(0, body.velocity.x);
        character.Move(-0.5f, false, false);
        Assert.True(body.velocity.x < 0);
        character.SideCheck("right", false);

        // A jump gives 440 upward, and a second jump right after gives 0.
        move(1, false, true);
        Assert.Equal(440, body.velocity.y, 1);
        move(1, false, true);
        Assert.Equal(0, body.velocity.y);
        // A jump pressed three calls before ground contact is kept, and it fires at 440 once the
        // ground is reported.
        Frames(0.06f);
        move(6, false, false);
        move(3, false, true);
        Assert.Equal(0, body.velocity.y);
        character.SideCheck("ground", true);
        character.Move(0, false, false);
        Assert.Equal(440, body.velocity.y, 1);
        Frames(0.06f);
        move(6, false, false);
        // A jump pressed six calls before ground contact has expired and gives 0. With no ground
        // reported, a jump also gives 0.
        move(6, false, true);
        character.SideCheck("ground", true);
        character.Move(0, false, false);
        Assert.Equal(0, body.velocity.y);
        character.SideCheck("ground", false);
        move(1, false, true);
        Assert.Equal(0, body.velocity.y);
    }

    [Fact]
    public void ADelayedCallRunsOnceWhicheverInvokerUpdatesFirstAndCountsUnscaledTime()
    {
        int calls = 0;
        // With time scale 0, the 0.1 s delay still counts in unscaled time: nothing happens by
        // 0.08 s, and exactly one call has run by 0.18 s.
        Invoker.InvokeDelayed(() => calls++, 0.1f);
        Time.timeScale = 0;
        Frames(0.08f);
        Assert.Equal(0, calls);
        Frames(0.1f);
        Assert.Equal(1, calls);
    }
}
