/*
 * Drives the main menu in scene 0, where Level's constructor starts these tests, and checks which
 * panels and level buttons show and what they load. Unlock and save state come from PlayerPrefs
 * keys prefixed by the level number. Tests set these keys directly and then call Program.Start(0)
 * again so the menu reads them.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class MenuTests : Level
{
    public MenuTests() : base(0)
    {
    }

    /// <summary>
    /// The search includes inactive objects, so hidden buttons can still be found and checked.
    /// </summary>
    static GameObject Ui(string name) => Object.FindObjectsOfType<Transform>(true).First(t => t.name == name).gameObject;

    /// <summary>
    /// These are the active flags of the menu panels: index 0 is the main panel and 2 the loading
    /// panel.
    /// </summary>
    static bool[] Panels() => Any<SelectMenu>().Menus.Select(m => m.activeSelf).ToArray();

    [Fact]
    public void TheMainMenuShowsAloneAndAnAdThreeSecondsLater()
    {
        Assert.Equal(new[] { true, false, false }, Panels());
        var output = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(output);
        try
        {
            // Nothing is printed by 2.9 s, and the video ad message appears by 3.1 s.
            Run("wait 2.9");
            Assert.Equal("", output.ToString());
            Run("wait 0.2");
        }
        finally
        {
            Console.SetOut(console);
        }
        Assert.Equal("Ad shown: video", output.ToString().Trim());
    }

    [Fact]
    public void LevelsUnlockByExperienceDownTheChainAndStayOpen()
    {
        // With fresh prefs only level 1 offers New Game, while level 2 is dimmed and shows the
        // Locked sprite.
        Assert.True(Ui("NewGame1").activeSelf);
        Assert.False(Ui("Continue1").activeSelf);
        Assert.Equal(0.4f, Ui("Level2").GetComponent<Image>().color.g);
        Assert.Equal("Locked", Ui("Lock2").GetComponent<Image>().sprite.name);
        Assert.False(Ui("NewGame2").activeSelf || Ui("Continue2").activeSelf);

        // Saving 1000 experience on level 1 opens level 2 but not level 3, which waits on level
        // 2's experience.
        PlayerPrefs.SetInt("1IsSave", 1);
        PlayerPrefs.SetInt("1Exp", 1000);
        PlayerPrefs.SetInt("2IsSave", 1);
        PlayerPrefs.SetInt("3IsSave", 1);
        Program.Start(0);
        Assert.True(Ui("Continue1").activeSelf && Ui("NewGame2").activeSelf && Ui("Continue2").activeSelf);
        Assert.Equal("Unlocked", Ui("Lock2").GetComponent<Image>().sprite.name);
        Assert.False(Ui("NewGame3").activeSelf || Ui("Continue3").activeSelf);

        // Dropping level 1 to 0 experience leaves level 2 open, and 1000 on level 2 opens level 3,
        // which stays open across one more restart.
        PlayerPrefs.SetInt("1Exp", 0);
        PlayerPrefs.SetInt("2Exp", 1000);
        Program.Start(0);
        Assert.True(Ui("NewGame2").activeSelf && Ui("NewGame3").activeSelf);
        Assert.Equal(1, Ui("Level3").GetComponent<Image>().color.g);
        Program.Start(0);
        Assert.True(Ui("NewGame2").activeSelf && Ui("NewGame3").activeSelf);
    }

    [Fact]
    public void NewGameLoadsAnOpenLevelFresh()
    {
        // A locked level ignores New Game, and the main panel stays.
        Run("send Levels NewGame 2", "wait 0.02");
        Assert.Equal(new[] { true, false, false }, Panels());

        PlayerPrefs.SetInt("1IsSave", 1);
        var slider = Ui("LoadSlider").GetComponent<Slider>();
        // New Game starts level 1 fresh despite a save. The loading panel shows, the slider reads
        // 0.9 after one step, and five trees are placed anew.
        Run("send Levels NewGame 1");
        Assert.Equal(new[] { false, false, true }, Panels());
        Run("wait 0.02");
        Assert.Equal(0.9f, slider.value);
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Assert.Equal(5, Object.FindObjectsOfType<ResConnection>().Count(r => r.tag == "Tree"));
    }

    [Fact]
    public void ContinueLoadsTheSavedLevel()
    {
        // Without a save, Continue stays in scene 0.
        Run("send Levels Continue 1", "wait 0.02");
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);

        Run("send Levels NewGame 1", "wait 0.02", "send Player Move 1", "wait 1", "send Player Move 0", "send SaveGame Save");
        Program.Start(0);
        // The x of 5 saved after one second of walking must be restored on continue.
        Run("send Levels Continue 1", "wait 0.02", "wait 0.02");
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Assert.Equal(5, Player.position.x, 1);
    }

    [Fact]
    public void DeleteSaveHidesContinueAlsoAfterARestart()
    {
        PlayerPrefs.SetInt("1IsSave", 1);
        Program.Start(0);
        Assert.True(Ui("Continue1").activeSelf);
        Run("send Levels DeleteSave 1");
        Assert.False(Ui("Continue1").activeSelf);
        // Quitting and restarting must not bring the Continue button back.
        Application.Quit();
        Program.Start(0);
        Assert.False(Ui("Continue1").activeSelf);
    }

    [Fact]
    public void BackShowsTheMainMenu()
    {
        // Back from panel 1 returns to the main panel alone.
        Run("send SelectMenu SetActiveMenu 1", "send Levels Back");
        Assert.Equal(new[] { true, false, false }, Panels());
    }
}
