using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// Jobs that need a whole level, built by the example's own code.
public class LevelTests : EngineTest
{
    private readonly GameController controller;

    public LevelTests()
    {
        Example.AddScenes();
        SceneManager.LoadScene("Level1");
        Example.Play(0.1f);
        controller = Example.controller;
    }

    [Fact]
    public void ATypedCheatIsActivatedAndTheListStoredBack()
    {
        Example.cheatMenu.GetComponentInChildren<TMP_InputField>().text = "JumpBoost";
        Press(KeyCode.Return);

        Assert.Equal(1, PlayerPrefs.GetInt("jumpboost"));
        Assert.Contains("{\"name\":\"jumpboost\",\"description\":\"Jumps one and a half times as high.\",\"unlocked\":true}", PlayerPrefs.GetString("CheatList"));
    }

    [Fact]
    public void EscapeOpensThePauseMenuAndEscapeAgainClosesItAfterItsExitAnimation()
    {
        Press(KeyCode.Escape);
        Assert.Equal(0, Time.timeScale);
        Assert.True(controller.menu.activeSelf && controller.breakpointFrame.activeSelf && controller.mainCamera.scrollCameraThroughLevel);

        Press(KeyCode.Escape);
        Assert.True(controller.menu.GetComponent<Animator>().GetBool("Exit"));
        Assert.Equal(1, Time.timeScale);
        Assert.False(controller.menu.activeSelf || controller.paused);
    }
}
