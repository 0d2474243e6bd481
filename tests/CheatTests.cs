/*
 * Tests the cheat system's scripts on objects built by hand: pickups that unlock a cheat, the help
 * list of locked and unlocked cheats, the help menu pages, the circle console, and CheatList's
 * name matching and stored list. Each test builds its objects with the EngineTest helpers and
 * usually steps one frame so Start runs. Contacts, key presses or direct calls then drive the
 * code, and the assertions read back PlayerPrefs, time scale, active flags and label texts.
 */
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CheatTests : EngineTest
{
    /// <summary>
    /// Order matters here: the help-list test lines its children up in this order, and the
    /// stored-list test reverses it to show that a reordered list is not kept.
    /// </summary>
    private static readonly string[] names = { "godmode", "jumpboost", "resetcheats", "supersecretprivatespecialstuff=true" };

    public CheatTests()
    {
        CheatList.SetCheats(names.Select(n => new Cheat { name = n }).ToList());
    }

    /// <summary>
    /// Builds a trigger pickup with every reference CheatDrop uses: glow, collect and no-cheat
    /// particles, plus a dialog whose three labels receive the cheat's name, title and description.
    /// alwaysActive keeps the drop in the level even when its cheat is already unlocked.
    /// </summary>
    private static CheatDrop Drop(string cheat, bool alwaysActive = false)
    {
        var drop = Make("Drop");
        Box(drop, true);
        drop.AddComponent<Animator>();
        var cheatDrop = drop.AddComponent<CheatDrop>();
        cheatDrop.cheatName = cheat;
        cheatDrop.alwaysActive = alwaysActive;
        cheatDrop.colliderParticles = Example.Particles("Glow", drop, true).GetComponent<ParticleSystem>();
        cheatDrop.collectParticles = Example.Particles("Collect", drop);
        cheatDrop.cheatParticles = Example.Particles("NoCheat", drop);
        cheatDrop.dialog = Make("Dialog");
        cheatDrop.dialog.AddComponent<Animator>();
        var dialog = cheatDrop.dialog.AddComponent<CheatDropDialog>();
        dialog.cheatName = Example.Label("Name", cheatDrop.dialog);
        dialog.cheatTitle = Example.Label("Title", cheatDrop.dialog);
        dialog.cheatDescription = Example.Label("Description", cheatDrop.dialog);
        return cheatDrop;
    }

    [Fact]
    public void ACheatDropUnlocksItsCheatOrShowsNoCheatWhenOneIsActive()
    {
        var playerBox = Box(Make("Player", tag: "Player"));
        var drop = Drop("godmode");
        Host.Frame(0.02f);
        Enter(drop.gameObject, playerBox);
        Assert.Equal(0, Time.timeScale);
        Assert.True(drop.dialog.activeSelf && drop.collectParticles.activeSelf);
        Assert.Equal("godmode", drop.dialog.GetComponent<CheatDropDialog>().cheatName.text);
        Assert.True(CheatList.IsCheatUnlocked("godmode"));
        // Collecting sets time scale to 0 and closing sets it back to 1. The drop then stays for
        // about 5 s: it is present after 4.9 s and destroyed within the next 0.2 s. The null
        // checks rely on Unity's overloaded equality, which reports a destroyed object as null.
        drop.CloseDialog();
        Assert.Equal(1, Time.timeScale);
        Frames(4.9f);
        Assert.True(drop != null);
        Frames(0.2f);
        Assert.True(drop == null);

        // godmode is unlocked by now, so after one frame the ordinary drop has removed itself
        // while the alwaysActive one remains.
        var again = Drop("godmode");
        var always = Drop("godmode", true);
        Host.Frame(0.02f);
        Assert.True(again == null && always != null);
        // Once the pref makes jumpboost active, the drop offers resetcheats under the title "NO
        // CHEAT!" and plays its cheat particles.
        PlayerPrefs.SetInt("jumpboost", 1);
        Enter(always.gameObject, playerBox);
        Assert.Equal("NO CHEAT!", always.dialog.GetComponent<CheatDropDialog>().cheatTitle.text);
        Assert.Equal("resetcheats", always.dialog.GetComponent<CheatDropDialog>().cheatName.text);
        Assert.True(always.cheatParticles.activeSelf);
    }

    [Fact]
    public void TheHelpListShowsLockedAndActiveCheatsAndAClickTogglesThem()
    {
        CheatList.UnlockCheat("godmode");
        CheatList.UnlockCheat("resetcheats");
        var help = Make("Cheats");
        var list = help.AddComponent<CheatHelpList>();
        list.lockedList = Make("Locked", 0, 0, help);
        list.unlockedList = Make("Unlocked", 0, 0, help);
        var buttons = new Dictionary<string, UnlockedCheat>();
        // Each list gets one child per name, in names order, so child 0 of either list belongs to
        // godmode.
        foreach (var name in names)
        {
            Make(name, 0, 0, list.lockedList);
            var cheat = buttons[name] = Make(name, 0, 0, list.unlockedList).AddComponent<UnlockedCheat>();
            cheat.panelImage = Make("Panel", 0, 0, cheat.gameObject).AddComponent<Image>();
        }
        // Two frames let the list apply the unlock state. An unlocked cheat shows its button and
        // hides its locked entry, and an idle button's panel uses inactiveColor.
        Frames(0.04f);
        Assert.True(buttons["godmode"].gameObject.activeSelf && !list.lockedList.transform.GetChild(0).gameObject.activeSelf);
        Assert.False(buttons["jumpboost"].gameObject.activeSelf);
        Assert.Equal(list.inactiveColor, buttons["godmode"].panelImage.color);

        buttons["godmode"].ToggleCheat();
        Assert.True(CheatList.IsCheatActive("godmode"));
        Assert.Equal(list.activeColor, buttons["godmode"].panelImage.color);

        // Toggling resetcheats turns godmode off again and flashes its own panel in activeColor.
        // The panel returns to inactiveColor within about half a second.
        buttons["resetcheats"].ToggleCheat();
        Assert.False(CheatList.IsCheatActive("godmode"));
        Assert.Equal(list.activeColor, buttons["resetcheats"].panelImage.color);
        Frames(0.52f);
        Assert.Equal(list.inactiveColor, buttons["resetcheats"].panelImage.color);
    }

    [Fact]
    public void TheHelpMenuSwitchesPagesAndReturnsToTheGameMenu()
    {
        UnityEngine.SceneManagement.SceneManager.AddScene("GameMenu", null);
        var transitions = Make("SceneManager").AddComponent<SceneTransitions>();
        transitions.anim = transitions.gameObject.AddComponent<Animator>();
        var menu = Make("HelpMenu").AddComponent<HelpMenu>();
        menu.controlsPage = Make("Controls");
        menu.cheatsPage = Make("CheatsPage");
        Host.Frame(0.02f);
        Assert.True(menu.controlsPage.activeSelf && !menu.cheatsPage.activeSelf);
        menu.OnCheatPageButton();
        Assert.True(!menu.controlsPage.activeSelf && menu.cheatsPage.activeSelf);
        menu.ReturnToMenu();
        // The finish message completes the exit animation, and only then is the switch to GameMenu
        // checked.
        transitions.gameObject.SendMessage("OnAnimationFinish");
        Assert.Equal("GameMenu", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void TheCircleConsoleTogglesItsAllowedCheatsAndSpawnsMessagesOnTheCircle()
    {
        var console = Make("CircleConsole");
        var menu = console.AddComponent<CheatMenuCircleSpawn>();
        var field = Make("Input", 0, 0, console).AddComponent<TMP_InputField>();
        // The allowed names carry spaces and capitals, and each description pairs with a name by
        // index. The typed "JUMPBOOST" matching and the "Higher." text therefore show that names
        // are trimmed and compared without case.
        menu.allowedCheats = new List<string> { " JumpBoost ", "speedboost" };
        menu.cheatDescriptions = new List<string> { "Higher.", "Faster." };
        menu.spawnRadius = 3;
        menu.cheatMessageTemplate = Make("Message", active: false);
        Example.Label("Text", menu.cheatMessageTemplate);
        Host.Frame(0.02f);
        Assert.True(PlayerPrefs.HasKey("speedboost"));

        field.text = "JUMPBOOST";
        Press(KeyCode.Return);
        Assert.Equal(1, PlayerPrefs.GetInt("jumpboost"));
        var message = GameObject.Find("Message(Clone)");
        Assert.Equal("Activated Cheat: jumpboost\nHigher.", message.GetComponentInChildren<TextMeshProUGUI>().text);
        // The message appears spawnRadius away from the console, which sits at the origin, so its
        // distance is 3.
        Assert.Equal(3, message.transform.position.magnitude, 3);

        // The all-cheats command also turns on the console-only speedboost, and resetcheats sets
        // both prefs back to 0.
        menu.NewCheat("supersecretprivatespecialstuff=true");
        Assert.Equal(1, PlayerPrefs.GetInt("speedboost"));
        menu.NewCheat("resetcheats");
        Assert.Equal(0, PlayerPrefs.GetInt("jumpboost") + PlayerPrefs.GetInt("speedboost"));
    }

    [Fact]
    public void AStoredListIsKeptOnlyWithTheSameNamesInTheSameOrder()
    {
        CheatList.UnlockCheat("godmode");
        CheatList.SetCheats(names.Select(n => new Cheat { name = n }).ToList());
        Assert.True(CheatList.IsCheatUnlocked("godmode"));
        CheatList.SetCheats(names.Reverse().Select(n => new Cheat { name = n }).ToList());
        Assert.False(CheatList.IsCheatUnlocked("godmode"));
        CheatList.UnlockCheat("godmode");
        CheatList.SetCheats(new List<Cheat> { new Cheat { name = "godmode" } });
        Assert.False(CheatList.IsCheatUnlocked("godmode"));
        Assert.Single(CheatList.cheats);
    }

    [Fact]
    public void NamesAreFoundTrimmedAndLowered()
    {
        CheatList.ActivateCheat("God Mode", true);
        Assert.True(CheatList.IsCheatActive("GODMODE") && CheatList.GetCheatValue("god mode"));
        Assert.Equal("godmode", CheatList.GetCheat(" GodMode").name);
        Assert.Null(CheatList.GetCheat("nosuchcheat"));
    }
}
