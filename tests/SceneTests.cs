/*
 * Checks the menu scripts: the menu buttons load their scenes, and the pause buttons show and hide
 * the pause menu together with Time.timeScale. The fade covers the screen through GUI.color before
 * loading the main menu.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MenuButtonsTests
{
    [Fact]
    public void EachButtonLoadsItsScene()
    {
        World.Reset();
        MenuButtons buttons = new GameObject("Buttons").AddComponent<MenuButtons>();

        buttons.ButtonTwoPlayerMatch();
        Assert.Equal("Arena_Small", SceneManager.GetActiveScene().name);
        buttons.ButtonOnePlayerFreeplay();
        Assert.Equal("Arena_Small_Freeplay", SceneManager.GetActiveScene().name);
        buttons.ButtonMainMenu();
        Assert.Equal("Menu_Main", SceneManager.GetActiveScene().name);
        buttons.ButtonCreditsMenu();
        Assert.Equal("Menu_Credits", SceneManager.GetActiveScene().name);
    }
}

public class PauseMenuButtonsTests
{
    [Fact]
    public void TogglesTheMenuAndTimeAndLeavesForTheMainMenu()
    {
        World.Reset();
        GameObject menu = new GameObject("Pause Menu");
        PauseMenuButtons buttons = new GameObject("Buttons").AddComponent<PauseMenuButtons>();
        buttons.pauseMenu = menu;
        Time.timeScale = 0;
        // The first frame hides the menu and starts time again, though the test set timeScale to
        // 0.
        World.Run(1 / 60f);
        Assert.False(menu.activeSelf);
        Assert.Equal(1, Time.timeScale);

        buttons.TogglePauseMenu();
        Assert.True(menu.activeSelf);
        Assert.Equal(0, Time.timeScale);

        buttons.TogglePauseMenu();
        Assert.False(menu.activeSelf);
        Assert.Equal(1, Time.timeScale);

        buttons.TogglePauseMenu();
        // Leaving while paused still sets timeScale back to 1.
        buttons.MainMenu();
        Assert.Equal("Menu_Main", SceneManager.GetActiveScene().name);
        Assert.Equal(1, Time.timeScale);
    }
}

public class FadeTransitionTests
{
    [Fact]
    public void UncoversThenCoversAndLoadsTheMainMenu()
    {
        World.Reset();
        new GameObject("Fade").AddComponent<FadeTransition>();

        World.Run(1 / 60f);
        // The fade starts near opaque and lowers alpha from the first frame.
        Assert.InRange(GUI.color.a, 0.9f, 0.99f);
        World.Run(1.5f);
        Assert.Equal(0, GUI.color.a);

        // Covering again after waitTime, 3 seconds, at fadeSpeed 0.8 a second.
        World.Run(2);
        // About half a second of covering at 0.8 a second gives an alpha near 0.4; the scene loads
        // only after covering ends, within the next second.
        Assert.InRange(GUI.color.a, 0.3f, 0.5f);
        Assert.Equal("Test", SceneManager.GetActiveScene().name);
        World.Run(1);
        Assert.Equal("Menu_Main", SceneManager.GetActiveScene().name);
    }
}
