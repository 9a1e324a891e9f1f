/*
 * Checks the ways out of a scene: back buttons, the escape key and the interstitial ads on the way
 * to the map. Interstitials are counted as log lines reading changeState followed by an id, with 4
 * for the back ad and 5 for the check ad.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class NavigationTests : Play
{
    /// <summary>
    /// Gives the level both dialog pop-ups and a back-to-map button, and registers the transition
    /// scene it passes through.
    /// </summary>
    private void BuildLevel()
    {
        Add<MenuManager>("Canvas");
        PopUp("Canvas/PopUps/PopUpDialog");
        PopUp("Canvas/PopUps/PopUpDialogBackToMap");
        Add<BackToMapOnClick>("Canvas/Back");
        Host.AddScene("TransitionScene", () =>
        {
            Add<TransitionScene>("Transition");
            Add<MenuManager>("Canvas");
        });
    }

    /// <summary>
    /// Matches whole trimmed lines, so changeState4 does not count a changeState40 line.
    /// </summary>
    private int Interstitials(int id) { return log.ToString().Split('\n').Count(line => line.Trim() == "changeState" + id); }

    [Fact]
    public void GoingBack()
    {
        Open("Splash", () => Add<BackToHomeOnClick>("Button"));
        Host.Click(Obj("Button"));
        Host.Frame();
        Assert.Equal("Home", SceneManager.GetActiveScene().name);

        SceneManager.LoadScene("GardenDecoration1");
        Host.AddScene("GardenDecoration1", BuildLevel);
        Host.Frame();
        Constant.instance.isTest = false;
        GameManager.instance.levelType = LevelType.GardenDecoration;
        GameManager.instance.mapLevelNumber = 2;
        // The timer starts at 100 and has dropped to 99 when the map is reached 3.1 seconds after
        // the click.
        GameManager.instance.timer = 100;
        GameManager.instance.StartTimer();
        Obj("Canvas/Back").GetComponent<BackToMapOnClick>().showBackInterStitial = true;
        Host.Click(Obj("Canvas/Back"));
        Host.Run(3.1f);
        Assert.Equal("Map", SceneManager.GetActiveScene().name);
        Assert.Equal(99, GameManager.instance.timer);
        // Leaving level 2 marks it finished and shows the back interstitial once; loading Home
        // afterwards does not show it again.
        Assert.Equal(new[] { 2 }, GlobalVariables.finishedLevels);
        Assert.Equal(1, Interstitials(4));
        SceneManager.LoadScene("Home");
        Host.Frame();
        Assert.Equal(1, Interstitials(4));
    }

    [Theory]
    [InlineData(true, false, 1, 0)]
    [InlineData(false, true, 0, 1)]
    [InlineData(true, true, 1, 0)]
    [InlineData(false, false, 0, 0)]
    public void TheBackInterstitialGoesBeforeTheCheckOne(bool back, bool check, int backShown, int checkShown)
    {
        Open("CleaningGarden1", BuildLevel);
        Constant.instance.isTest = false;
        BackToMapOnClick button = Obj("Canvas/Back").GetComponent<BackToMapOnClick>();
        // When both flags are set only the back interstitial shows, and both global flags end
        // cleared in every case.
        button.showBackInterStitial = back;
        button.showCheckInterStitial = check;
        Host.Click(button.gameObject);
        Host.Run(3.1f);
        Assert.Equal("Map", SceneManager.GetActiveScene().name);
        Assert.Equal(backShown, Interstitials(4));
        Assert.Equal(checkShown, Interstitials(5));
        Assert.False(GlobalVariables.showBackInterstitial || GlobalVariables.showCheckInterstitial);
    }

    [Theory]
    [InlineData("Home", "Home", null)]
    [InlineData("Map", "Home", null)]
    [InlineData("MemoryGame", "MemoryGame", "PopUpDialog")]
    [InlineData("MiniGameFruitSlice", "MiniGameFruitSlice", "PopUpDialog")]
    [InlineData("CleaningGarden1", "CleaningGarden1", "PopUpDialogBackToMap")]
    [InlineData("GardenDecoration3", "Map", null)]
    public void TheEscapeKey(string scene, string after, string popUp)
    {
        Open(scene, BuildLevel);
        // Cases: Home stays put and Map returns Home. Mini-games open PopUpDialog and a cleaning
        // level opens PopUpDialogBackToMap. A decoration level goes to the map and marks level 3
        // finished.
        GameManager.instance.levelType = scene.StartsWith("GardenDecoration") ? LevelType.GardenDecoration : LevelType.CleaningGarden;
        GameManager.instance.mapLevelNumber = 3;
        Host.Key("escape");
        Host.Frame();
        Assert.Equal(after, SceneManager.GetActiveScene().name);
        if (popUp != null)
            Assert.True(Obj("Canvas/PopUps/" + popUp).activeSelf);
        Assert.Equal(after == "Map" ? new[] { 3 } : new int[0], GlobalVariables.finishedLevels);
    }
}
