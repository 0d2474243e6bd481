// The start: does the host's part for Level1 on the stand-in engine. It builds the level as its
// scene would, steps frames, feeds input, contacts and animation events, and prints what the player
// sees. It stands in for the physics only as far as keeping the player on the floor.
using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Example
{
    public static GameObject player, spikeBall, goal;
    public static GameController controller;
    public static CheatMenu cheatMenu;
    public static KudosController kudosCounter;
    public static HighscoreTable table;
    private static readonly HashSet<Collider2D> touching = new HashSet<Collider2D>();
    private static Collider2D floor;

    public static void Main()
    {
        PlayerPrefs.path = "playerprefs.json";
        AddScenes();
        SceneManager.LoadScene("Level1");
        Play(0.1f);
        GameObject.Find("SceneManager").SendMessage("OnEnterFinished");

        Input.SetAxis("Horizontal", 1);
        Play(1);
        Console.WriteLine($"run right: the player is at x {player.transform.position.x:F2}");

        Input.SetAxis("Horizontal", 0);
        Play(0.5f);
        float top = 0;
        Tap("Jump", () => top = Math.Max(top, player.transform.position.y), 1.5f);
        Console.WriteLine($"jump: the player rose to y {top:F2} and landed at y {player.transform.position.y:F2}");

        Input.SetAxis("Horizontal", 1);
        Play(1);
        Console.WriteLine($"touch the kudos: {kudosCounter.text.text}");

        Input.SetAxis("Horizontal", 0);
        Play(0.5f);
        cheatMenu.GetComponentInChildren<TMP_InputField>().text = "jumpboost";
        Tap(KeyCode.Return, 0.5f);
        Console.WriteLine("cheat console: " + GameObject.Find("CheatMessage(Clone)").GetComponent<OverlayCheatMessage>().description.text.Replace("\n", " - "));

        Input.SetAxis("Horizontal", 1);
        while (player.transform.position.x < spikeBall.transform.position.x - 3)
            Play(0.02f);
        Tap("Jump", () => Input.SetButton("Crouch", player.transform.position.x >= spikeBall.transform.position.x), 2);
        Input.SetButton("Crouch", false);
        Console.WriteLine($"stomp the spike ball: {kudosCounter.text.text}");

        Input.SetAxis("Horizontal", 0);
        Tap(KeyCode.Escape, 1);
        Console.WriteLine($"Escape: {(controller.paused ? "paused" : "running")}, timeScale {Time.timeScale}");
        Tap(KeyCode.Escape, 1);
        Console.WriteLine($"Escape: {(controller.paused ? "paused" : "running")}, timeScale {Time.timeScale}");

        Input.SetAxis("Horizontal", 1);
        while (!touching.Contains(goal.GetComponent<Collider2D>()))
            Play(0.02f);
        Play(2.6f);
        bool dialog = controller.highscoreDialog.activeSelf;
        Console.WriteLine($"goal: score {controller.GetScore()}, " + (dialog ? "the name dialog opened" : "the win screen opened"));
        if (dialog)
        {
            controller.highscoreDialog.GetComponentInChildren<TMP_InputField>().text = "Example";
            controller.HighscoreDialogNameChanged();
            Tap(KeyCode.Return, 0.5f);
            Console.WriteLine("name Example and Return: the dialog " + (controller.highscoreDialog.activeSelf ? "stays open" : "closed"));
        }
        Console.WriteLine("high scores:");
        foreach (var row in table.GetRows())
            Console.WriteLine("  " + string.Join(" | ", row.GetComponentsInChildren<TextMeshProUGUI>().Select(t => t.text)));
    }

    public static void AddScenes()
    {
        SceneManager.AddScene("GameMenu", null);
        SceneManager.AddScene("HelpMenu", null);
        SceneManager.AddScene("Tutorial", null);
        SceneManager.AddScene("Level1", BuildLevel1);
    }

    // Frames of 0.02 s; after each the player is kept on the floor and contacts are sent to both
    // sides.
    public static void Play(float seconds, Action eachFrame = null)
    {
        for (float t = 0; t < seconds - 0.001f; t += 0.02f)
        {
            eachFrame?.Invoke();
            Host.Frame(0.02f);
            var body = player.GetComponent<Rigidbody2D>();
            if (body.position.y <= 0)
            {
                body.position = new Vector2(body.position.x, 0);
                body.velocity = new Vector2(body.velocity.x, Math.Max(0, body.velocity.y));
                player.GetComponent<CharacterController2D>().groundCheck.gameObject.SendMessage("OnTriggerStay2D", floor);
            }
            var box = player.GetComponent<BoxCollider2D>();
            foreach (var other in UnityEngine.Object.FindObjectsOfType<Collider2D>().Where(c => c.transform.Root() != player.transform && c != floor))
            {
                if (!Overlap(box, other) || !box.enabled || !other.enabled)
                    touching.Remove(other);
                else if (touching.Add(other))
                {
                    string message = other.isTrigger ? "OnTriggerEnter2D" : "OnCollisionEnter2D";
                    other.gameObject.SendMessage(message, other.isTrigger ? box : new Collision2D(box));
                    player.SendMessage(message, other.isTrigger ? other : new Collision2D(other));
                }
            }
        }
    }

    private static Transform Root(this Transform t) => t.parent == null ? t : t.parent.Root();

    private static bool Overlap(BoxCollider2D a, Collider2D b)
    {
        Vector2 size = b is BoxCollider2D box ? box.size : new Vector2(1, 1);
        return Math.Abs(a.transform.position.x - b.transform.position.x) < (a.size.x + Math.Abs(size.x * b.transform.lossyScale.x)) / 2
            && Math.Abs(a.transform.position.y - b.transform.position.y) < (a.size.y + Math.Abs(size.y * b.transform.lossyScale.y)) / 2;
    }

    private static void Tap(KeyCode key, float seconds)
    {
        Input.SetKey(key, true);
        Play(seconds);
        Input.SetKey(key, false);
    }

    private static void Tap(string button, Action eachFrame, float seconds)
    {
        Input.SetButton(button, true);
        Play(seconds, eachFrame);
        Input.SetButton(button, false);
    }

    public static GameObject Make(string name, float x = 0, float y = 0, GameObject parent = null, bool active = true, string tag = "Untagged")
    {
        var obj = new GameObject(name) { tag = tag };
        obj.transform.parent = parent?.transform;
        obj.transform.localPosition = new Vector3(x, y, 0);
        obj.SetActive(active);
        return obj;
    }

    public static T Collider<T>(GameObject obj, bool trigger, float width = 1, float height = 1) where T : Collider2D
    {
        var collider = obj.AddComponent<T>();
        collider.isTrigger = trigger;
        if (collider is BoxCollider2D box)
            box.size = new Vector2(width, height);
        return collider;
    }

    public static TextMeshProUGUI Label(string name, GameObject parent) => Make(name, 0, 0, parent).AddComponent<TextMeshProUGUI>();

    public static GameObject Particles(string name, GameObject parent = null, bool active = false)
    {
        var obj = Make(name, 0, 0, parent, active);
        obj.AddComponent<ParticleSystem>();
        return obj;
    }

    public static void BuildLevel1()
    {
        touching.Clear();
        floor = Collider<BoxCollider2D>(Make("Floor", 20, -1), false, 100);
        var camera = Make("Main Camera", tag: "MainCamera");
        camera.AddComponent<Camera>();
        var cameraController = camera.AddComponent<CameraController>();
        cameraController.yOffset = 2;
        cameraController.levelStart = Make("LevelStart", 0);
        cameraController.levelEnd = Make("LevelEnd", 40);
        cameraController.scrollbar = Make("Scrollbar", 0, -4, camera);
        cameraController.scrollbarStart = Make("ScrollbarStart", -8, -4, camera);
        cameraController.scrollbarEnd = Make("ScrollbarEnd", 8, -4, camera);
        Collider<BoxCollider2D>(cameraController.topCollider = Make("TopCollider", 0, 7, camera), true, 40);
        Collider<BoxCollider2D>(cameraController.bottomCollider = Make("BottomCollider", 0, -7, camera), true, 40);

        player = Make("Player", tag: "Player");
        cameraController.obj = player;
        player.AddComponent<Rigidbody2D>();
        Collider<BoxCollider2D>(player, false);
        Collider<CapsuleCollider2D>(player, false);
        player.AddComponent<SpriteRenderer>();
        var character = player.AddComponent<CharacterController2D>();
        character.maxSpeed = new Vector2(5, 7);
        character.stompForce = 10;
        character.particles = Particles("PlayerParticles", player).GetComponent<ParticleSystem>();
        foreach (var (side, x, y) in new[] { ("left", -0.5f, 0f), ("right", 0.5f, 0f), ("ground", 0f, -0.5f) })
        {
            var sensor = Make(side, x, y, player);
            var check = sensor.AddComponent<PlayerSideCheck>();
            check.name = side;
            check.charController = character;
            var collider = Collider<BoxCollider2D>(sensor, true, 0.1f, 0.1f);
            if (side == "left") character.leftCheck = collider;
            else if (side == "right") character.rightCheck = collider;
            else character.groundCheck = collider;
        }
        var movement = player.AddComponent<PlayerMovement>();
        movement.controller = character;
        movement.disableMovement = false;
        movement.walkAnimator = player.AddComponent<Animator>();
        movement.deathParticles = Particles("DeathParticles");
        player.AddComponent<DeathController>();

        var kudos = Make("KudosCounter", tag: "KudosController");
        kudosCounter = kudos.AddComponent<KudosController>();
        kudosCounter.animator = kudos.AddComponent<Animator>();
        kudosCounter.text = kudos.AddComponent<Text>();
        var time = Make("TimeCounter").AddComponent<TimeController>();
        time.timeText = time.gameObject.AddComponent<Text>();
        var transitions = Make("SceneManager").AddComponent<SceneTransitions>();
        transitions.anim = transitions.gameObject.AddComponent<Animator>();
        Make("EventSystem").AddComponent<EventSystem>();

        var gameController = Make("GameController");
        controller = gameController.AddComponent<GameController>();
        controller.player = player;
        controller.menu = Make("Menu", 0, 0, gameController, false);
        controller.menu.AddComponent<Animator>();
        controller.winScreen = Make("WinScreen", 0, 0, gameController, false);
        controller.winScreen.AddComponent<WinScreen>().scoreText = Label("Score", controller.winScreen);
        controller.looseScreen = Make("LooseScreen", 0, 0, gameController, false);
        controller.contextHelp = Make("ContextHelp", 0, 0, gameController, false);
        var highscore = Make("Highscore", 0, 0, gameController);
        controller.highscore = highscore.AddComponent<Highscore>();
        controller.highscore.table = table = highscore.AddComponent<HighscoreTable>();
        table.table = highscore;
        table.spacing = -1;
        table.templateRow = Make("Row", 0, 0, highscore, false);
        foreach (var column in new[] { "Name", "Kudos", "Time", "Score" })
            Label(column, table.templateRow);
        controller.highscoreDialog = Make("HighscoreDialog", 0, 0, gameController, false);
        Make("NameField", 0, 0, controller.highscoreDialog).AddComponent<TMP_InputField>();
        var ok = controller.highscoreDialog.AddComponent<ButtonController>();
        ok.controller = controller;
        ok.button = controller.highscoreDialog.AddComponent<Button>();
        controller.kudosCounter = kudosCounter;
        controller.timeCounter = time;
        controller.mainCamera = cameraController;
        controller.breakpointFrame = Make("BreakpointFrame", 0, 0, gameController, false);
        controller.breakpointFrame.AddComponent<Image>();
        var frame = controller.breakpointFrame.AddComponent<BreakpointFrame>();
        frame.redImage = new Sprite();
        frame.blueImage = new Sprite();
        controller.bottomCollider = Make("Lava", 20, -10);
        controller.bottomCollider.AddComponent<KillOnTrigger>();
        Collider<BoxCollider2D>(controller.bottomCollider, false, 100);
        controller.bouncyMaterial = new PhysicsMaterial2D();

        var console = Make("CheatMenu");
        cheatMenu = console.AddComponent<CheatMenu>();
        Make("CheatInput", 0, 0, console).AddComponent<TMP_InputField>();
        cheatMenu.mainCamera = camera;
        cheatMenu.cheatMessageTemplate = Make("CheatMessage", 0, 0, console, false);
        var message = cheatMenu.cheatMessageTemplate.AddComponent<OverlayCheatMessage>();
        message.gameObject.AddComponent<Animator>();
        message.cheatMenu = cheatMenu;
        message.canvas = Make("Canvas", 0, 0, message.gameObject, false);
        message.description = Label("Description", message.canvas);
        foreach (var line in new[] {
            "particles: Shows particles behind the player and at the goal.",
            "jumpboost: Jumps one and a half times as high.",
            "speedboost: Runs one and a half times as fast.",
            "bouncy: The lava bounces instead of killing.",
            "superbounce: Every solid block bounces.",
            "godmode: Enemies cannot kill you.",
            "resetcheats: Turns all cheats off.",
            "resethighscores: Puts the sample high scores back.",
            "lockcheats: Locks all cheats in the help menu.",
            "supersecretprivatespecialstuff=true: Turns all cheats on." })
        {
            var parts = line.Split(": ");
            cheatMenu.cheats.Add(new Cheat { name = parts[0], description = parts[1] });
        }

        var pickup = Make("Kudos", 6, 0, tag: "Kudos");
        pickup.AddComponent<Kudos>().animator = pickup.AddComponent<Animator>();
        Collider<BoxCollider2D>(pickup, true);

        spikeBall = Make("SpikeBall", 16, 0, tag: "KillObject");
        spikeBall.AddComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
        Collider<BoxCollider2D>(spikeBall, false);
        spikeBall.AddComponent<SpriteRenderer>();
        var ball = spikeBall.AddComponent<KillObject>();
        ball.deathParticles = Particles("SpikeBallParticles");
        ball.bounceForce = 5;
        foreach (var (side, x, y) in new[] { ("TopCheck", 0f, 0.6f), ("LeftCheck", -0.6f, 0f), ("RightCheck", 0.6f, 0f) })
        {
            var check = Make(side, x, y, spikeBall);
            Collider<BoxCollider2D>(check, true, side == "TopCheck" ? 0.8f : 0.2f, side == "TopCheck" ? 0.4f : 0.8f);
            var trigger = check.AddComponent<EventOnTrigger>();
            if (side == "TopCheck") ball.topCheck = trigger;
            else if (side == "LeftCheck") ball.leftCheck = trigger;
            else ball.rightCheck = trigger;
        }

        goal = Make("Goal", 30, 0);
        Collider<BoxCollider2D>(goal, true);
        goal.AddComponent<GoalController>().particles = Particles("GoalParticles", goal);
        controller.winParticles = Particles("WinParticles", goal);
    }
}
