/*
 * Exercises the level-piece scripts by building each scene from bare game objects, stepping the
 * engine with Host.Frame or Frames and faking triggers, collisions, mouse messages and input.
 * Templates are parented to the inactive shelf, so only their instances appear in the scene.
 * Copies are found by the "(Clone)" suffix that Instantiate adds to names. Several tests depend on
 * the same screen mapping: with the main camera at z −10, 108 pixels from the screen centre map to
 * one world unit, so 540 pixels map to 5 units and 960 pixels to 80/9.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// Level pieces, moving pieces, mouse-moved pieces, the camera and effects.
public class PieceTests : EngineTest
{
    /// <summary>
    /// Inactive holder for templates, so that level, bar, link and bullet templates stay hidden and
    /// idle.
    /// </summary>
    private readonly GameObject shelf = Make("Prefabs", active: false);
    /// <summary>
    /// The "Player" tag is set here because several pieces react only to the player, for example
    /// the door counter that ignores the untagged rock.
    /// </summary>
    private readonly GameObject player = Make("Player", tag: "Player");
    private readonly BoxCollider2D playerBox;

    public PieceTests()
    {
        playerBox = Box(player);
    }

    /// <summary>
    /// Names of every live instance whose name starts with the prefix, checked by the "(Clone)"
    /// suffix, so templates and hand-made objects are left out.
    /// </summary>
    private static string[] Shown(string prefix) => Object.FindObjectsOfType<Transform>().Select(t => t.name).Where(n => n.StartsWith(prefix) && n.EndsWith("(Clone)")).ToArray();

    /// <summary>
    /// Builds a switcher at x 5 with three hidden level templates, name0 to name2, so a test can
    /// tell which level index is shown.
    /// </summary>
    private LevelSwitcher Switcher(string name)
    {
        var switcher = Make(name, 5).AddComponent<LevelSwitcher>();
        switcher.levels = Enumerable.Range(0, 3).Select(i => Make(name + i, 0, 0, shelf)).ToArray();
        return switcher;
    }

    [Fact]
    public void TheSwitcherShowsOneCopyOfItsLevelsAndStepsWhenThePlayerEnters()
    {
        var step = Make("Enum");
        step.AddComponent<Animator>();
        step.AddComponent<EnumSwitchLevel>().switcher = Switcher("Case");
        Host.Frame(0.02f);
        // After the first frame only level 0 is instanced, and it is placed at the switcher's x of
        // 5 instead of the template's 0.
        Assert.Equal(new[] { "Case0(Clone)" }, Shown("Case"));
        Assert.Equal(5, GameObject.Find("Case0(Clone)").transform.position.x);
        // Each player entry moves to the next level and plays the animator state named after the
        // step object, "Enum".
        Enter(step, playerBox);
        Assert.Equal(new[] { "Case1(Clone)" }, Shown("Case"));
        Assert.True(step.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Enum"));
        Enter(step, playerBox);
        Enter(step, playerBox);
        // Three entries in all wrap the index 0 → 1 → 2 → 0.
        Assert.Equal(new[] { "Case0(Clone)" }, Shown("Case"));
    }

    [Fact]
    public void TheForLoopCountsIterationsAsThePlayerPassesItsMasks()
    {
        var loop = Make("For").AddComponent<ForLoop>();
        loop.bigCase = Switcher("Big");
        loop.smallCase = Switcher("Small");
        loop.inputMask = Make("Input", 0);
        loop.exitMask = Make("Exit", 10);
        loop.iterationCountRenderer = loop.gameObject.AddComponent<SpriteRenderer>();
        loop.iterationCountSprites = new List<Sprite> { new Sprite(), new Sprite(), new Sprite() };
        var body = player.AddComponent<Rigidbody2D>();
        // The body is static, so the positions set below stay exactly where the test puts them
        // until the loop moves them.
        body.bodyType = RigidbodyType2D.Static;
        Host.Frame(0.02f);
        // The player enters the loop once before it passes the masks at x 0 and x 10.
        Enter(loop.gameObject, playerBox);
        for (int i = 0; i < 3; i++)
        {
            body.position = new Vector2(11, 0);
            Host.Frame(0.02f);
        }
        // Three passes beyond the exit mask (x 11 > 10) raise the count to 2 on both switchers and
        // on the count sprite, turn the exit mask off and leave the player at 11.
        Assert.Equal(new[] { "Big2(Clone)", "Small2(Clone)" }, Shown("Big").Concat(Shown("Small")));
        Assert.Same(loop.iterationCountSprites[2], loop.iterationCountRenderer.sprite);
        Assert.False(loop.exitMask.activeSelf);
        Assert.Equal(11, body.position.x);

        // Going back behind the input mask at x 0 lowers the count to 1, turns the exit mask back
        // on and places the player at 9.9, just before the exit mask.
        body.position = new Vector2(-1, 0);
        Host.Frame(0.02f);
        Assert.Equal(9.9f, body.position.x, 3);
        Assert.True(loop.exitMask.activeSelf);
        Assert.Same(loop.iterationCountSprites[1], loop.iterationCountRenderer.sprite);
    }

    [Fact]
    public void TheWhileLoopSendsThePlayerFromOneMaskToTheOther()
    {
        var loop = Make("While").AddComponent<WhileLoop>();
        loop.player = player;
        loop.entryMask = Make("EntryMask", 0);
        loop.exitMask = Make("ExitMask", 10);
        foreach (var mask in new[] { loop.entryMask, loop.exitMask })
        {
            Box(mask);
            var collider = mask.AddComponent<MaskCollider>();
            collider.loop = loop;
            collider.exit = mask == loop.exitMask;
        }
        Host.Frame(0.02f);
        Collide(loop.entryMask, playerBox);
        // A hit on the entry mask at x 0 moves the player to 8.9, 1.1 short of the exit mask at
        // 10. A hit on the exit mask moves it to 1.1, past the entry mask.
        Assert.Equal(8.9f, player.transform.position.x, 3);
        Collide(loop.exitMask, playerBox);
        Assert.Equal(1.1f, player.transform.position.x, 3);
    }

    [Fact]
    public void TheLoopControllerLocksItsDoorsWithThePlayerInsideAndUnlocksAfterTheCountedEntries()
    {
        var controller = Make("Loop").AddComponent<WhileLoopController>();
        // The doors sit at x −2 and 2, the two edges of the 4-wide sprite, and the player starts
        // outside at x −3 before moving to the centre.
        controller.gameObject.AddComponent<SpriteRenderer>().size = new Vector2(4, 2);
        controller.player = player;
        controller.entry = Box(Make("Entry", -2), true);
        controller.exit = Box(Make("ExitDoor", 2), true);
        var counter = Make("Counter");
        counter.AddComponent<CountCollides>().limit = 2;
        counter.AddComponent<LockLoop>().whileLoop = controller;
        player.transform.position = new Vector3(-3, 0, 0);
        Host.Frame(0.02f);
        player.transform.position = Vector3.zero;
        // 0.06 s after the player steps inside, the entry is still a trigger. After 0.14 s in
        // total both doors are solid.
        Frames(0.06f);
        Assert.True(controller.entry.isTrigger);
        Frames(0.08f);
        Assert.False(controller.entry.isTrigger || controller.exit.isTrigger);
        // CountCollides has a limit of 2, so one entry keeps the doors locked and the second one
        // makes both of them triggers again.
        Enter(counter, playerBox);
        Host.Frame(0.02f);
        Assert.False(controller.entry.isTrigger);
        Enter(counter, playerBox);
        Host.Frame(0.02f);
        Assert.True(controller.entry.isTrigger && controller.exit.isTrigger);
    }

    [Fact]
    public void AfterNEntriesObjectsTurnOnOrOff()
    {
        var door = Make("Door", active: false);
        var trigger = Make("Trigger").AddComponent<EnableObjectAfterNCollisions>();
        trigger.numCollisions = 2;
        trigger.objsToEnable = new[] { door };
        // The untagged rock's entry is not counted, so two player entries are needed before the
        // door turns on.
        Enter(trigger.gameObject, Box(Make("Rock")));
        Enter(trigger.gameObject, playerBox);
        Assert.False(door.activeSelf);
        Enter(trigger.gameObject, playerBox);
        Assert.True(door.activeSelf);
    }

    [Fact]
    public void EntriesSpawnCopiesUpToTheirCount()
    {
        var spawner = Make("Spawner").AddComponent<SpawnObjectsOnTrigger>();
        spawner.objects = new List<GameObject> { Make("Rock", 3, 4, active: false) };
        spawner.maxSpawnCount = 1;
        Enter(spawner.gameObject, playerBox);
        // maxSpawnCount 1 means the second entry spawns nothing. The copy keeps the template's
        // position (3, 4).
        Enter(spawner.gameObject, playerBox);
        Assert.Equal(new[] { "Rock(Clone)" }, Shown("Rock("));
        Assert.Equal(new Vector3(3, 4, 0), GameObject.Find("Rock(Clone)").transform.position);
    }

    [Fact]
    public void EachEntryDropsACopyOfTheDropType()
    {
        var dropper = Make("Dropper", 2, 3).AddComponent<DropOnCollision>();
        dropper.dropType = Make("Bar", 0, 0, shelf);
        // The rock's entry counts as well as the player's, so two bars are dropped, each at the
        // dropper's position (2, 3).
        Enter(dropper.gameObject, Box(Make("Rock")));
        Enter(dropper.gameObject, playerBox);
        Assert.Equal(2, Shown("Bar(Clone)").Length);
        Assert.Equal(new Vector3(2, 3, 0), GameObject.Find("Bar(Clone)").transform.position);
    }

    [Fact]
    public void EntriesStepOrPlayAnimationsAndAHoverPlaysOne()
    {
        var toggle = Make("Toggle").AddComponent<ToggleAnimOnCollide>();
        toggle.gameObject.AddComponent<Animator>();
        toggle.animationName = "Lever";
        var play = Make("Play").AddComponent<PlayAnimOnCollide>();
        play.gameObject.AddComponent<Animator>();
        play.animationName = "Open";
        var hover = Make("Hover").AddComponent<PlayAnimOnHover>();
        hover.gameObject.AddComponent<Animator>();
        Host.Frame(0.02f);
        // After the first frame the toggled animator is frozen at speed 0, so only entries move
        // it.
        Assert.Equal(0, toggle.animator.speed);
        for (int i = 0; i < 2; i++)
            Enter(toggle.gameObject, playerBox);
        // Two entries put it at 0.4. Seven entries in all leave it at 0.8, not 1.4, so the
        // position does not simply keep growing.
        Assert.Equal(0.4f, toggle.animator.GetCurrentAnimatorStateInfo(0).normalizedTime, 3);
        for (int i = 0; i < 5; i++)
            Enter(toggle.gameObject, playerBox);
        Assert.Equal(0.8f, toggle.animator.GetCurrentAnimatorStateInfo(0).normalizedTime, 3);
        Enter(play.gameObject, playerBox);
        Assert.True(play.animator.GetCurrentAnimatorStateInfo(0).IsName("Open"));
        // Hovering plays the fixed state "GravityCubeHighlight". The hover component is given no
        // state name.
        hover.gameObject.SendMessage("OnMouseEnter");
        Assert.True(hover.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("GravityCubeHighlight"));
    }

    [Fact]
    public void APlatformTravelsTowardItsVerticesInTurn()
    {
        var platform = Make("Platform").AddComponent<PlatformController>();
        var body = platform.gameObject.AddComponent<Rigidbody2D>();
        body.bodyType = RigidbodyType2D.Kinematic;
        platform.vertices = new List<Vector2> { Vector2.zero, new Vector2(2, 0), new Vector2(2, 1) };
        platform.speed = 100;
        platform.restTime = 0.3f;
        // The platform first rests 0.3 s at vertex (0,0), so at 0.2 s it has not moved.
        Frames(0.2f);
        Assert.Equal(Vector2.zero, body.position);
        Frames(1.2f);
        // At 1.4 s it is resting at (2,0). It stays put for the next 0.2 s and then climbs along x
        // 2 toward (2,1).
        var rest = body.position;
        Assert.InRange((rest - new Vector2(2, 0)).magnitude, 0, 0.01f);
        Frames(0.2f);
        Assert.Equal(rest, body.position);
        Frames(0.4f);
        Assert.InRange(body.position.x, 1.99f, 2.01f);
        Assert.InRange(body.position.y, 0.5f, 0.9f);
        Frames(0.6f);
        // After the last vertex the velocity points left and down, back toward (0,0), so the path
        // wraps to the first vertex.
        Assert.True(body.velocity.x < 0 && body.velocity.y < 0);
    }

    [Fact]
    public void ABouncerGoesUpAndDownBetweenItsLimits()
    {
        var bouncer = Make("Bouncer", 0, 2).AddComponent<Bouncer>();
        var body = bouncer.gameObject.AddComponent<Rigidbody2D>();
        body.bodyType = RigidbodyType2D.Static;
        float top = 0, bottom = 3;
        for (int i = 0; i < 40; i++)
        {
            Host.Frame(0.02f);
            top = System.Math.Max(top, body.position.y);
            // The first eleven frames are skipped for the low point, so the expected swing runs
            // from about 2 up to about 3.
            bottom = System.Math.Min(bottom, i > 10 ? body.position.y : 3);
        }
        Assert.InRange(top, 3, 3.21f);
        Assert.InRange(bottom, 1.95f, 2);
    }

    [Fact]
    public void AFloorFallsItsDelayAfterATouch()
    {
        var floor = Make("Floor").AddComponent<GravityFloor>();
        floor.delay = 0.5f;
        var body = floor.gameObject.AddComponent<Rigidbody2D>();
        Host.Frame(0.02f);
        Enter(floor.gameObject, playerBox);
        Frames(0.4f);
        // With a delay of 0.5 s the body is still static 0.4 s after the touch. By 0.9 s it has
        // fallen below y 0.
        Assert.Equal(RigidbodyType2D.Static, body.bodyType);
        Frames(0.5f);
        Assert.True(body.position.y < 0);
    }

    [Fact]
    public void AChainSwings()
    {
        var chain = Make("Chain").AddComponent<MoveChain>();
        chain.anker = Make("Anker");
        Frames(0.5f);
        // The anchor's z angle is expected to track sin(time) × 90 degrees, to within one degree.
        Assert.Equal(Mathf.Sin(Time.time) * 90, chain.anker.transform.rotation.eulerAngles.z, 1);
    }

    [Fact]
    public void InTheEditorChangingTheCountRebuildsTheLinksBetweenTheAnchors()
    {
        // The chain is rebuilt only in the editor, so the editor flag is turned on first.
        Application.isEditor = true;
        var chain = Make("Chain").AddComponent<BuildChain>();
        chain.anker1 = Make("Anker1");
        chain.anker2 = Make("Anker2", 4);
        chain.anker1.AddComponent<Rigidbody2D>();
        chain.anker2.AddComponent<HingeJoint2D>();
        chain.linkTemplate = Make("Link", 0, 0, shelf);
        chain.linkTemplate.AddComponent<Rigidbody2D>();
        chain.linkTemplate.AddComponent<HingeJoint2D>();
        Host.Frame(0.02f);
        chain.count = 3;
        Host.Frame(0.02f);
        var links = chain.GetComponentsInChildren<HingeJoint2D>();
        // Three links split the 4-unit gap between the anchors at x 0 and x 4 into steps of 1. The
        // first link hangs on anchor 1, each later link on the one before it, and anchor 2's hinge
        // on the last link.
        Assert.Equal(new[] { 1f, 2f, 3f }, links.Select(l => l.transform.position.x));
        Assert.Same(chain.anker1.GetComponent<Rigidbody2D>(), links[0].connectedBody);
        Assert.Same(links[1].GetComponent<Rigidbody2D>(), links[2].connectedBody);
        Assert.Same(links[2].GetComponent<Rigidbody2D>(), chain.anker2.GetComponent<HingeJoint2D>().connectedBody);
        chain.count = 1;
        Host.Frame(0.02f);
        // Lowering the count to 1 rebuilds the chain as a single link at the midpoint, x 2.
        Assert.Equal(new[] { 2f }, chain.GetComponentsInChildren<HingeJoint2D>().Select(l => l.transform.position.x));
    }

    [Fact]
    public void AGunFiresAlongItsBarrelAtItsRateAndSwingsTheBarrel()
    {
        var gun = Make("Gun").AddComponent<Gun>();
        var barrel = Make("Barrel", 0, 0, gun.gameObject);
        Make("Muzzle", 0, 1, barrel);
        gun.bullet = Make("Bullet", 0, 0, shelf);
        gun.bullet.AddComponent<Rigidbody2D>().gravityScale = 0;
        gun.precision = 0;
        Frames(1.1f);
        // Bullets are children of the gun, so the gun's own child bodies count them: three by 1.1
        // s. Each starts at the muzzle at y 1 and moves straight along the barrel at 0.2.
        var bullets = gun.GetComponentsInChildren<Rigidbody2D>();
        Assert.Equal(3, bullets.Length);
        Assert.Equal(0.2f, bullets[2].velocity.y, 3);
        Assert.Equal(0, bullets[2].velocity.x, 3);
        Assert.InRange(bullets[2].transform.position.y, 1, 1.01f);

        gun.enableMovement = true;
        Frames(0.5f);
        // Once movement is turned on, the barrel has turned 9 to 10 degrees after 0.5 s.
        Assert.InRange(barrel.transform.rotation.eulerAngles.z, 9, 10);
    }

    [Fact]
    public void ABodyStartsAtARandomVelocity()
    {
        var start = Make("Ball").AddComponent<StartWithRandomVelocity>();
        var body = start.gameObject.AddComponent<Rigidbody2D>();
        body.gravityScale = 0;
        start.speed = 2;
        Host.Frame(0.02f);
        // Only the magnitude is checked because the direction is random. It equals the speed, 2.
        Assert.Equal(2, body.velocity.magnitude, 3);
    }

    private static Camera MainCamera()
    {
        // The mouse tests need this tag and the z −10 distance.
        var camera = Make("Main Camera", tag: "MainCamera");
        camera.transform.position = new Vector3(0, 0, -10);
        return camera.AddComponent<Camera>();
    }

    [Fact]
    public void ADragFixesATargetJointToTheMouseAndDrawsTheWire()
    {
        MainCamera();
        var movable = Make("Box").AddComponent<MovableObject>();
        movable.gameObject.AddComponent<Rigidbody2D>();
        movable.wire = Make("Wire").AddComponent<LineRenderer>();
        Input.mousePosition = new Vector3(960, 540);
        movable.gameObject.SendMessage("OnMouseDown");
        var joint = movable.GetComponent<TargetJoint2D>();
        // Pressing adds a TargetJoint2D with maxForce 1000. Releasing removes it by the next frame
        // and hides the wire.
        Assert.Equal(1000, joint.maxForce);
        Input.mousePosition = new Vector3(1920, 540);
        movable.gameObject.SendMessage("OnMouseDrag");
        // Dragging 960 pixels right of the centre moves the target and the wire's end point to
        // 80/9 units.
        Assert.Equal(80f / 9, joint.target.x, 3);
        Assert.True(movable.wire.enabled);
        Assert.Equal(80f / 9, movable.wire.GetPosition(1).x, 3);
        movable.gameObject.SendMessage("OnMouseUp");
        Host.Frame(0.02f);
        Assert.Null(movable.GetComponent<TargetJoint2D>());
        Assert.False(movable.wire.enabled);
    }

    [Fact]
    public void ADragPushesABodyOrMovesAMenuTowardTheMouse()
    {
        MainCamera();
        var draggable = Make("Crate").AddComponent<DraggableObject>();
        var body = draggable.gameObject.AddComponent<Rigidbody>();
        var menu = Make("Menu", 1, 1);
        menu.AddComponent<Rigidbody>();
        var handle = Make("Handle", 0, 0, menu).AddComponent<MoveMenu>();
        Host.Frame(0.02f);
        Input.mousePosition = new Vector3(1920, 540);
        draggable.gameObject.SendMessage("OnMouseDrag");
        // A drag to the right of the crate pushes it with a velocity that is only horizontal.
        Assert.True(body.velocity.x > 0 && body.velocity.y == 0);
        Input.mousePosition = new Vector3(960, 540);
        handle.gameObject.SendMessage("OnMouseDown");
        Input.mousePosition = new Vector3(960, 1080);
        handle.gameObject.SendMessage("OnMouseDrag");
        // The menu follows the handle's drag: 540 pixels up after the press moves it from (1,1) to
        // (1,6).
        Assert.Equal(new Vector3(1, 6, 0), menu.transform.position);
    }

    [Fact]
    public void AWireFollowsItsTwoEnds()
    {
        var wire = Make("Wire").AddComponent<WireTransformer>();
        wire.gameObject.AddComponent<LineRenderer>();
        Box(wire.gameObject);
        wire.firstObject = Make("From", 1, 1);
        wire.secondObject = Make("To", 4, 2);
        wire.gameObject.SendMessage("UpdateWire");
        // The wire runs from (1,1) to (4,2). Its end point is (4,2), its collider is 3 wide (4 −
        // 1) and it sits at the midpoint (2.5, 1.5).
        Assert.Equal(new Vector3(4, 2, 0), wire.GetComponent<LineRenderer>().GetPosition(1));
        Assert.Equal(3, wire.GetComponent<BoxCollider2D>().size.x);
        Assert.Equal(new Vector3(2.5f, 1.5f, 0), wire.transform.position);
    }

    [Fact]
    public void TheCameraOrbitsItsCenter()
    {
        var camera = MainCamera();
        var mover = Make("Orbit").AddComponent<CameraMover>();
        mover.centerObject = Make("Center");
        Input.SetAxis("MouseX", 90);
        Input.SetMouseButton(3, true);
        Host.Frame(0.02f);
        // With the orbit button held, 90 on MouseX turns the camera a quarter turn per frame
        // around the centre: from z −10 to x −10, then to z 10. MouseY then tilts it to |y| 10.
        Assert.Equal(-10, camera.transform.position.x, 3);
        Host.Frame(0.02f);
        Assert.Equal(10, camera.transform.position.z, 3);
        Input.SetAxis("MouseX", 0);
        Input.SetAxis("MouseY", 90);
        Host.Frame(0.02f);
        Assert.Equal(10, System.Math.Abs(camera.transform.position.y), 3);
    }

    [Fact]
    public void TheCameraFollowsThePlayerWithinTheMarkersAndMovesTheScrollbar()
    {
        var camera = Make("Main Camera", 0, 1).AddComponent<CameraController>();
        camera.obj = player;
        camera.yOffset = 2;
        Box(camera.topCollider = Make("Top"));
        Box(camera.bottomCollider = Make("Bottom"));
        camera.levelStart = Make("Start", 0);
        camera.levelEnd = Make("End", 9);
        camera.scrollbar = Make("Handle");
        camera.scrollbarStart = Make("TrackStart", -2);
        camera.scrollbarEnd = Make("TrackEnd", 2);
        Host.Frame(0.02f);
        // The start height is 1 plus yOffset 2, and ResetCameraY later returns it to 1.
        Assert.Equal(new Vector3(0, 3, -10), camera.transform.position);
        player.transform.position = new Vector3(8, 0, 0);
        Host.Frame(0.02f);
        // Each frame the camera moves half the way to the player: 0 → 4 → 6 toward x 8. The
        // scrollbar takes the same 4/9 share of its track from −2 to 2.
        Assert.Equal(4, camera.transform.position.x);
        Assert.Equal(-2 + 4 * 4f / 9, camera.scrollbar.transform.position.x, 3);
        Host.Frame(0.02f);
        Assert.Equal(6, camera.transform.position.x);
        player.transform.position = new Vector3(30, 0, 0);
        Host.Frame(0.02f);
        // With the player at x 30, the camera stops at the level end marker at x 9, and the
        // scrollbar is at the end of its track.
        Assert.Equal(9, camera.transform.position.x);
        Assert.Equal(2, camera.scrollbar.transform.position.x, 3);
        camera.ResetCameraY();
        Assert.Equal(1, camera.transform.position.y);

        camera.scrollCameraThroughLevel = true;
        // Scroll mode is checked at time scale 0, so the camera's movement does not come from
        // scaled time.
        Time.timeScale = 0;
        Host.Frame(1);
        // A 1 s frame moves the camera from 9 to 5.5. After scrollSpeed is set to 0.5, the next 1
        // s step is 1.75, half of 3.5.
        Assert.Equal(5.5f, camera.transform.position.x, 3);
        camera.scrollSpeed = 0.5f;
        Host.Frame(1);
        Assert.Equal(new Vector3(3.75f, 1, -10), camera.transform.position);
        Frames(2);
        Assert.True(camera.transform.position.x > 0.1f);
    }

    [Fact]
    public void TheBackgroundStaysWhileThePlayerDoesAndMovesAgainstItsMoves()
    {
        var background = Make("Background", 0, 5).AddComponent<Backgroundscroller>();
        background.player = player;
        Frames(0.1f);
        Assert.Equal(new Vector3(0, 5, 0), background.transform.position);
        player.transform.position = new Vector3(2, 1, 0);
        Host.Frame(0.02f);
        // The background does not move while the player is still. A player move of (2,1) moves it
        // by (−2, −0.5): the full x offset and half the y offset, the other way.
        Assert.Equal(-2, background.transform.position.x, 3);
        Assert.Equal(4.5f, background.transform.position.y, 3);
    }

    [Fact]
    public void CubesRainFromTheTemplateAtTheirRate()
    {
        var rain = Make("CubeRain").AddComponent<CubeRain>();
        var cube = Make("Cube", 0, 0, rain.gameObject, false);
        cube.AddComponent<Rigidbody>();
        cube.AddComponent<MeshRenderer>();
        rain.sprites = new List<Sprite> { new Sprite { texture = new Texture() } };
        Time.timeScale = 0.5f;
        Frames(0.3f);
        // The rain sets the time scale back to 1 and makes three cubes in 0.3 s, each with the
        // sprite texture, rising at about 1 and with x within ±5.
        Assert.Equal(1, Time.timeScale);
        var cubes = rain.GetComponentsInChildren<MeshRenderer>();
        Assert.Equal(3, cubes.Length);
        Assert.All(cubes, c => Assert.Same(rain.sprites[0].texture, c.material.mainTexture));
        Assert.InRange(cubes[0].GetComponent<Rigidbody>().velocity.y, 0.9f, 1.1f);
        Assert.InRange(cubes[0].transform.position.x, -5, 5);
    }

    [Fact]
    public void AGravityCubeGoesAfterItsTimeOrExplodesIntoParticlesOnARightClick()
    {
        MainCamera();
        // A fixed seed makes the random particle directions and textures repeat from run to run.
        Random.InitState(1);
        var part = Make("Part", active: false);
        part.AddComponent<Rigidbody>();
        part.AddComponent<MeshRenderer>();
        part.AddComponent<Animator>();
        part.AddComponent<DieWithAnim>().timeToLife = 1;
        GravityCube Cube(float x)
        {
            var cube = Make("GravityCube", x).AddComponent<GravityCube>();
            cube.gameObject.AddComponent<Animator>();
            cube.gameObject.AddComponent<BoxCollider>();
            cube.gameObject.AddComponent<Rigidbody>();
            cube.gameObject.AddComponent<MeshRenderer>().material.mainTexture = new Texture();
            // explosionChance 0, so only the right-click can explode a cube, and each one
            // otherwise dies after timeToLife.
            cube.explosionChance = 0;
            cube.timeToLife = 1;
            cube.particleCount = 3;
            cube.particles = part;
            return cube;
        }
        var timed = Cube(-3);
        var clicked = Cube(3);
        Frames(0.1f);
        // 3 × 108 pixels right of the centre puts the cursor on the cube at x 3.
        Input.mousePosition = new Vector3(960 + 3 * 108, 540);
        Input.SetMouseButton(1, true);
        Host.Frame(0.02f);
        Assert.True(clicked == null && timed != null);
        var parts = Object.FindObjectsOfType<DieWithAnim>();
        Assert.Equal(3, parts.Length);
        Assert.All(parts, p => Assert.NotNull(p.GetComponent<MeshRenderer>().material.mainTexture));
        // The click replaces the cube with three particles, each with a texture and a speed of
        // about 1. The particles, given timeToLife 1, are gone 1.2 s later.
        Assert.All(parts, p => Assert.InRange(p.GetComponent<Rigidbody>().velocity.magnitude, 0.99f, 1.01f));
        Frames(0.9f);
        Assert.True(timed == null);
        Frames(0.2f);
        Assert.Empty(Object.FindObjectsOfType<DieWithAnim>());
    }

    [Fact]
    public void CheatBoxesAndAnimatedObjectsGoAfterTheirTime()
    {
        var box = Make("CheatBox").AddComponent<CheatBox>();
        box.gameObject.AddComponent<Animator>();
        box.lifeTime = 1;
        var auto = Make("Splash").AddComponent<AutoDestroyAfterAnimation>();
        auto.animator = auto.gameObject.AddComponent<Animator>();
        auto.delay = 0.5f;
        Frames(0.56f);
        // Destroyed Unity objects compare equal to null. The 0.5 s animation object goes by 0.56
        // s, and the 1 s box goes by 1.06 s.
        Assert.True(auto == null && box != null);
        Frames(0.5f);
        Assert.True(box == null);
    }
}
