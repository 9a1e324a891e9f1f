/*
 * Builds a map of eight level buttons and checks how saved progress drives it. The tests cover
 * which levels show as finished, next, played or locked, and how a click passes through the
 * transition scene into a level. They also cover when a locked level opens its mini pop-up and how
 * a rewarded video unlocks chapters. Progress is written to PlayerPrefs before Open, so the map
 * sees it from the start.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MapTests : Play
{
    private const string Levels = "Canvas/MapMenu/AnimationHolder/Body/Scroll View/Viewport/Map/Levels";
    private readonly Sprite locked = new Sprite(), nextToPlay = new Sprite(), played = new Sprite();

    /// <summary>
    /// Each level i gets Path, Button and Finished children plus a hidden MiniPopUps/i entry, and
    /// all eight load CleaningGarden level 1.
    /// </summary>
    private void BuildMap()
    {
        Add<MenuManager>("Canvas");
        Map map = Add<Map>("Canvas");
        map.lockedSprite = locked;
        map.nextToPlaySprite = nextToPlay;
        map.playedSprite = played;
        for (int i = 1; i <= 8; i++)
        {
            LevelOnMapScript level = Add<LevelOnMapScript>(Levels + "/" + i);
            level.mapLevelNumber = i;
            level.levelToLoad = 1;
            level.levelType = LevelType.CleaningGarden;
            Obj(Levels + "/" + i + "/Path");
            Add<Image>(Levels + "/" + i + "/Button");
            Obj(Levels + "/" + i + "/Finished").SetActive(false);
            Obj("Canvas/MapMenu/AnimationHolder/Body/Scroll View/Viewport/Map/MiniPopUps/" + i).SetActive(false);
        }
    }

    private LevelOnMapScript Level(int i) { return Obj(Levels + "/" + i).GetComponent<LevelOnMapScript>(); }
    private Sprite Shown(int i) { return Obj(Levels + "/" + i + "/Button").GetComponent<Image>().sprite; }

    [Fact]
    public void MapShowsEachLevelsState()
    {
        // Progress lists are comma-terminated strings: levels 1, 2 and 5 are unlocked, 1 is
        // finished and 2 is next.
        PlayerPrefs.SetString("Unlocked", "1,2,5,");
        PlayerPrefs.SetString("Finished", "1,");
        PlayerPrefs.SetInt("Next", 2);
        Open("Map", BuildMap);
        // A finished level hides its path and button and shows its Finished marker instead.
        Assert.False(Obj(Levels + "/1/Path").activeSelf);
        Assert.False(Obj(Levels + "/1/Button").activeSelf);
        Assert.True(Obj(Levels + "/1/Finished").activeSelf);
        Assert.Same(nextToPlay, Shown(2));
        // Level 5 is unlocked but neither finished nor next, so it shows the played sprite; level
        // 3 is not in the list and stays locked.
        Assert.Same(played, Shown(5));
        Assert.Same(locked, Shown(3));
        Assert.True(Level(3).locked);
        Assert.False(Level(5).locked);
    }

    [Fact]
    public void OpenALevel()
    {
        Open("Map", BuildMap);
        GameManager.instance.cleaningGardenLevels = new[] { new CleaningGardenLevel { numberOfLeaves = 1, instructions = new List<string> { "Rake the leaves." } } };
        Host.AddScene("TransitionScene", () =>
        {
            Add<TransitionScene>("Transition");
            Add<MenuManager>("Canvas");
        });
        Host.AddScene("CleaningGarden1", () =>
        {
            Obj("Canvas/CleaningGardenView/AnimationHolder/Body/Tools").tag = "Tools";
            Add<Text>("Canvas/CleaningGardenView/AnimationHolder/Body/HintCloud/Text");
            Add<Animator>("Canvas/CleaningGardenView/AnimationHolder/Body/Tutorial");
            Add<TutorialScript>("Canvas/CleaningGardenView/AnimationHolder/Body/Tutorial").animationTriggersCleaningGarden = new[] { "rake" };
        });
        Host.Click(Obj(Levels + "/1"));
        // The transition scene is active 2.9 seconds after the click, and by 3.1 seconds
        // CleaningGarden1 has replaced it.
        Host.Run(2.9f);
        Assert.Equal("TransitionScene", SceneManager.GetActiveScene().name);
        Host.Run(0.2f);
        Assert.Equal("CleaningGarden1", SceneManager.GetActiveScene().name);
        // Hint text and tutorial triggers match the first CleaningGardenLevel entry and the
        // tutorial's trigger list.
        Assert.Equal("Rake the leaves.", Obj("Canvas/CleaningGardenView/AnimationHolder/Body/HintCloud/Text").GetComponent<Text>().text);
        Assert.Equal(new[] { "rake" }, Obj("Canvas/CleaningGardenView/AnimationHolder/Body/Tutorial").GetComponent<Animator>().triggers);
    }

    [Theory]
    [InlineData(6, 5, true)]
    [InlineData(7, 5, false)]
    [InlineData(3, 2, false)]
    public void ALockedLevelRightAfterTheLastFinishedPastTheFourthOpensItsMiniPopUp(int level, int lastFinished, bool shown)
    {
        // Cases: 6 is right after 5 and 5 is past four, so the pop-up opens; 7 is not right after
        // 5; 3 is right after 2, but 2 is not past four. No case leaves the map.
        PlayerPrefs.SetInt("LastFinished", lastFinished);
        Open("Map", BuildMap);
        Host.Click(Obj(Levels + "/" + level));
        Host.Frame();
        Assert.Equal(shown, Obj("Canvas/MapMenu/AnimationHolder/Body/Scroll View/Viewport/Map/MiniPopUps/" + level).activeSelf);
        Assert.Equal("Map", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void UnlockEveryChapterByARewardedVideo()
    {
        Open("Map", () => { BuildMap(); Add<JLD>("Canvas/JLD"); });
        // With isTest at its default, the JLD panel stays hidden.
        Assert.False(Obj("Canvas/JLD").activeSelf);

        Constant.instance.isTest = false;
        // After isTest is cleared, the map is reloaded and needs two frames before the panel
        // shows.
        SceneManager.LoadScene("Map");
        Host.Frame();
        Host.Frame();
        Assert.True(Obj("Canvas/JLD").activeSelf);
        Obj("Canvas/JLD").GetComponent<JLD>().clickOpenVideo();
        Host.Frame();
        // The video stores levels 1, 5, 9, 13 and 17, yet all eight levels end unlocked and level
        // 3 shows the played sprite.
        Assert.Equal("1,5,9,13,17,", PlayerPrefs.GetString("Unlocked"));
        for (int i = 1; i <= 8; i++)
            Assert.False(Level(i).locked);
        Assert.Same(played, Shown(3));
        Assert.False(Obj("Canvas/JLD").activeSelf);

        SceneManager.LoadScene("Map");
        Host.Frame();
        // On the next load the panel stays hidden, and unlocking level 2 appends it after the
        // earlier entries.
        Assert.False(Obj("Canvas/JLD").activeSelf);
        Host.Frame();
        Assert.False(Level(5).locked);
        GameManager.instance.UnlockLevel(2);
        Assert.Equal("1,5,9,13,17,2,", PlayerPrefs.GetString("Unlocked"));
    }
}
