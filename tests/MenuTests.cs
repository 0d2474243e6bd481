/*
 * Runs the menu scripts on five registered scenes. This covers scene transitions, the title, the
 * start menu, the level list, key-driven buttons, delayed focus, clipboard copy, rotating tips and
 * context help. Each scene builds a marker named after it, a SceneManager object with
 * SceneTransitions and an Animator, and an EventSystem, and the constructor starts in GameMenu.
 * Leaving takes the Exit flag and then the animation-finish message, which AssertLeftFor sends
 * before checking the new scene's marker.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests : EngineTest
{
    public MenuTests()
    {
        foreach (var scene in new[] { "GameMenu", "HelpMenu", "Tutorial", "Level1", "Level2" })
            SceneManager.AddScene(scene, () =>
            {
                Make("Built in " + scene);
                var transitions = Make("SceneManager").AddComponent<SceneTransitions>();
                transitions.anim = transitions.gameObject.AddComponent<Animator>();
                Make("EventSystem").AddComponent<EventSystem>();
            });
        SceneManager.LoadScene("GameMenu");
    }

    /// <summary>
    /// Looked up on every use, because each scene load replaces the SceneManager object.
    /// </summary>
    private static SceneTransitions transitions => GameObject.Find("SceneManager").GetComponent<SceneTransitions>();

    private void AssertLeftFor(string scene)
    {
        Assert.True(transitions.anim.GetBool("Exit"));
        transitions.gameObject.SendMessage("OnAnimationFinish");
        Assert.Equal(scene, SceneManager.GetActiveScene().name);
        Assert.NotNull(GameObject.Find("Built in " + scene));
    }

    [Fact]
    public void ASceneStartsPausedUntilItHasEnteredAndLoadsTheNextAfterItsExit()
    {
        // The curtain starts inactive under the transitions object. The first frame pauses time,
        // shows the curtain and sets Enter, and time resumes only when the enter animation reports
        // it has finished.
        var curtain = Make("Curtain", 0, 0, transitions.gameObject, false);
        Host.Frame(0.02f);
        Assert.Equal(0, Time.timeScale);
        Assert.True(curtain.activeSelf && transitions.anim.GetBool("Enter"));
        transitions.gameObject.SendMessage("OnEnterFinished");
        Assert.Equal(1, Time.timeScale);
        transitions.ExitScene("Level2");
        AssertLeftFor("Level2");
        // The curtain belonged to the old scene and is removed by the load.
        Assert.True(curtain == null);
    }

    [Fact]
    public void TheTitleTurnsCheatsOffAndLeavesOnAKeyOrAfterItsDuration()
    {
        CheatList.SetCheats(new System.Collections.Generic.List<Cheat> { new Cheat { name = "godmode" } });
        CheatList.ActivateCheat("godmode", true);
        // The title turns godmode off and, with a duration of 1 s, leaves on its own between 0.9
        // and 1.1 s.
        var title = Make("Title").AddComponent<MainMenuInput>();
        title.duration = 1;
        Frames(0.9f);
        Assert.Equal(0, PlayerPrefs.GetInt("godmode"));
        Assert.False(transitions.anim.GetBool("Exit"));
        Frames(0.2f);
        Assert.True(transitions.anim.GetBool("Exit"));

        // The Exit flag is cleared and the duration raised, so the next leave can only come from
        // the Space key.
        transitions.anim.SetBool("Exit", false);
        title.duration = 10;
        Input.SetKey(KeyCode.Space, true);
        Host.Frame(0.02f);
        AssertLeftFor("GameMenu");
    }

    [Fact]
    public void TheStartMenuLeavesForHelpOrTutorialAndQuitsOnEscape()
    {
        foreach (var (button, scene) in new (System.Action<StartMenu>, string)[] { (m => m.HelpButtonPressed(), "HelpMenu"), (m => m.TutorialButtonPressed(), "Tutorial") })
        {
            // A fresh StartMenu is made in each pass, because the previous load removed the last
            // one.
            var menu = Make("StartMenu").AddComponent<StartMenu>();
            Host.Frame(0.02f);
            button(menu);
            AssertLeftFor(scene);
        }
        Make("StartMenu").AddComponent<StartMenu>();
        Press(KeyCode.Escape);
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void TheLevelListMakesAButtonPerSceneAndAClickLeavesForIt()
    {
        var list = Make("LevelList").AddComponent<LevelList>();
        // The template starts inactive. The list copies it once per scene name and labels each
        // copy from displayNames at the same index.
        list.templateButton = Make("Button", 0, 0, list.gameObject, false);
        list.templateButton.AddComponent<Button>();
        list.templateButton.AddComponent<Image>();
        Example.Label("Label", list.templateButton);
        list.whiteSprite = new Sprite();
        list.greySprite = new Sprite();
        list.sceneNames.AddRange(new[] { "Tutorial", "Level1", "Level2" });
        list.displayNames.AddRange(new[] { "Tutorial", "Level 1", "Level 2" });
        Host.Frame(0.02f);
        var buttons = list.GetComponentsInChildren<Button>();
        Assert.Equal(new[] { "Tutorial", "Level 1", "Level 2" }, buttons.Select(b => b.GetComponentInChildren<TextMeshProUGUI>().text));
        // Sprites alternate white, grey, white by position, and the third button sits at y -0.46.
        Assert.Equal(new[] { list.whiteSprite, list.greySprite, list.whiteSprite }, buttons.Select(b => b.GetComponent<Image>().sprite));
        Assert.Equal(-0.46f, buttons[2].transform.position.y, 3);
        buttons[2].onClick.Invoke();
        AssertLeftFor("Level2");
    }

    [Fact]
    public void AKeyClicksItsButtonAndAFieldIsFocusedAfterItsDelay()
    {
        var button = Make("OK").AddComponent<Button>();
        int clicks = 0;
        button.onClick.AddListener(() => clicks++);
        button.gameObject.AddComponent<TriggerButtonOnKey>();
        var field = Make("Field").AddComponent<TMP_InputField>();
        field.gameObject.AddComponent<SelectElementOnActivate>().delay = 1;
        // Time scale 0 shows that the 1 s focus delay runs on unscaled time: the field is not
        // focused at 0.9 s but is focused by about 1.02 s.
        Time.timeScale = 0;
        Frames(0.9f);
        Assert.False(field.isFocused);
        // Return clicks the button once and also makes it the EventSystem's selected object.
        Press(KeyCode.Return);
        Assert.Equal(1, clicks);
        Assert.Same(button.gameObject, GameObject.Find("EventSystem").GetComponent<EventSystem>().currentSelectedGameObject);
        Frames(0.1f);
        Assert.True(field.isFocused);
    }

    [Fact]
    public void TheAddressOrATextIsCopiedToTheClipboard()
    {
        var copy = Make("Mail").AddComponent<CopyTextToClipboard>();
        Host.Frame(0.02f);
        // With no text mesh set, a fixed address is copied. Once a text mesh is set, its text is
        // copied instead.
        copy.CopyText();
        Assert.Equal("developer@mail.example", GUIUtility.systemCopyBuffer);
        copy.textMesh = Example.Label("Text", copy.gameObject);
        copy.textMesh.text = "shown";
        copy.CopyText();
        Assert.Equal("shown", GUIUtility.systemCopyBuffer);
    }

    [Fact]
    public void TipsChangeEveryDurationAndScrollIntoTheStaticText()
    {
        var message = Make("Tip").AddComponent<RandomMessage>();
        var text = message.gameObject.AddComponent<TextMeshProUGUI>();
        // With randomize off, the tips follow a fixed order and the next one shows after the 1 s
        // duration.
        message.randomize = false;
        message.duration = 1;
        Host.Frame(0.02f);
        Assert.Equal("Thank you for playing!", text.text);
        Frames(1.1f);
        Assert.Equal("Toggle ContextHelp with Ctrl+H.", text.text);
        message.randomize = true;
        message.ShowRandomMessage();
        Assert.False(string.IsNullOrEmpty(message.GetText()));

        var handler = Make("Tips").AddComponent<ScrollMessageHandler>();
        handler.scrollRect = handler.gameObject.AddComponent<ScrollRect>();
        handler.staticText = Example.Label("Static", handler.gameObject);
        handler.rate = 2;
        // Once the tip is placed under the handler, one frame moves the scroll position below 1.
        // After 1.1 s at rate 2, the static text holds the tip and the position is back at 1.
        message.transform.parent = handler.transform;
        message.regenerate = false;
        Host.Frame(0.02f);
        Assert.True(handler.scrollRect.verticalNormalizedPosition < 1);
        Frames(1.1f);
        Assert.Equal(text.text, handler.staticText.text);
        Assert.Equal(1, handler.scrollRect.verticalNormalizedPosition);
    }

    [Fact]
    public void ContextHelpStartsWithStartShowsATriggersSetAndZoomOnScroll()
    {
        var help = Make("ContextHelp").AddComponent<ContextHelp>();
        help.gameObject.AddComponent<Animator>();
        help.title = Example.Label("Title", help.gameObject);
        help.description = Example.Label("Description", help.gameObject);
        help.image = help.gameObject.AddComponent<Image>();
        // The Start set is shown first. The trigger's set appears, with the highlight animation,
        // when the player enters the trigger, and the Zoom set appears on a mouse scroll.
        help.helpSets = new[] { "Start", "Zoom", "Lava" }.Select(n => new HelpSet { name = n, title = n + " title", description = n + " text" }).ToArray();
        var trigger = Make("LavaHelp").AddComponent<HelpTrigger>();
        trigger.ch = help;
        trigger.helpSet = help.helpSets[2];
        Host.Frame(0.02f);
        Assert.Equal("Start title", help.title.text);
        Enter(trigger.gameObject, Box(Make("Player", tag: "Player")));
        Assert.Equal("Lava text", help.description.text);
        Assert.True(help.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("ContextHelpHighlight"));
        Input.mouseScrollDelta = new Vector2(0, 1);
        Host.Frame(0.02f);
        Assert.Equal("Zoom title", help.title.text);
    }
}
