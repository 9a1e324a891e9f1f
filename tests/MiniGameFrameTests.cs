/*
 * Exercises the shared mini-game frame: orientation, the loading animation, the tutorial, the
 * rewarded-video and no-purchase pop-ups, and the exit to the loading scene. It also tests a
 * ButtonsScript that finds buttons by raycasting from mouse presses. Build lays out six collider
 * buttons in a row below the camera, each at its own x position. A third test checks that a map
 * start button alternates between the memory game and fruit slice, across restarts too.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MiniGameFrameTests : Play
{
    private const string GameOver = "Canvas/PopUps/PopUpGameOverPortrait/AnimationHolder/Body/BodyContent";
    private static readonly string[] Buttons = { "PauseScreenButton", "ResumeGameButton", "RestartGameButton", "MainMenuButton", "ExitButton", "TutorialContinueButton" };

    private void Build()
    {
        // The camera sits 10 units back on z, so the buttons at z 0 are in front of it.
        Add<Camera>("Main Camera").transform.position = new Vector3(0, 0, -10);
        Obj("Main Camera").tag = "MainCamera";
        Add<MiniGameManager>("MiniGameManager");
        Add<Animator>("Canvas/GameLoadingHolderInMiniGames/AnimationHolder");
        Add<Animator>("Canvas/PopUpTutorial");
        Add<Button>("Canvas/PopUpTutorial/AnimationHolder/Body");
        Add<Button>("Canvas/PopUpTutorial/AnimationHolder/Body/ButtonsHolder/ButtonClose");
        Obj("Canvas/PopUpTutorial").SetActive(false);
        Obj("Canvas/PopUps/TapScreenToStart").SetActive(false);
        Add<Animator>("Canvas/PopUpNoInapp");
        Obj("Canvas/PopUpNoInapp").SetActive(false);
        Obj(GameOver + "/WatchVideoHolder").SetActive(false);
        Add<Text>(GameOver + "/CoinsFinalSlot/CoinsFinalSlotText").text = "25";

        ButtonsScript buttons = Add<ButtonsScript>("ButtonsScript");
        buttons.tutorialHolder = Obj("TutorialHolder");
        buttons.pauseHolder = Obj("PausePopUpHolder");
        buttons.pauseHolder.SetActive(false);
        buttons.finalPopUpHolder = Obj("FinalPopUpHolder");
        Add<TextMesh>("FinalPopUpHolder/AnimationHolder/BlackPopUp/ScoreText");
        buttons.finalPopUpHolder.SetActive(false);
        // Buttons are spaced 2 units apart, from x = -4 (PauseScreenButton) to x = 6
        // (TutorialContinueButton), all at y = -3. Only ResumeGameButton is left untagged.
        for (int i = 0; i < Buttons.Length; i++)
        {
            Add<BoxCollider>("Buttons/" + Buttons[i]).transform.position = new Vector3(i * 2 - 4, -3, 0);
            Obj("Buttons/" + Buttons[i]).tag = Buttons[i] == "ResumeGameButton" ? "Untagged" : "Button";
        }
    }

    private GameObject Button(string name) { return Obj("Buttons/" + name); }
    private ButtonsScript Script { get { return Obj("ButtonsScript").GetComponent<ButtonsScript>(); } }
    private MiniGameManager Frame { get { return MiniGameManager.Instance; } }

    /// <summary>
    /// A full click: mouse down and mouse up each get their own frame, at the screen point of the
    /// button's world position.
    /// </summary>
    private void Press(string name)
    {
        Vector3 screen = OnScreen(Button(name).transform.position);
        Host.Mouse(screen, true);
        Host.Frame();
        Host.Mouse(screen, false);
        Host.Frame();
    }

    [Fact]
    public void TheMiniGameFrame()
    {
        Screen.orientation = ScreenOrientation.LandscapeLeft;
        Open("MemoryGame", Build);
        // Opening a mini-game forces portrait and starts the departing loading animation. On first
        // play it also shows the tutorial and records FoodCollectingTut as 1.
        Assert.Equal(ScreenOrientation.Portrait, Screen.orientation);
        Assert.True(Obj("Canvas/GameLoadingHolderInMiniGames/AnimationHolder").GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("LoadingGameplayDeparting"));
        Assert.True(Obj("Canvas/PopUpTutorial").activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("FoodCollectingTut"));

        // Closing the tutorial disables its close button at once, but the pop-up hides only within
        // the following second.
        Frame.CloseTutorial();
        Assert.False(Obj("Canvas/PopUpTutorial/AnimationHolder/Body/ButtonsHolder/ButtonClose").GetComponent<Button>().interactable);
        Assert.True(Obj("Canvas/PopUpTutorial").activeSelf);
        Host.Run(1f);
        Assert.False(Obj("Canvas/PopUpTutorial").activeSelf);

        Frame.WatchVideoAvailability(true);
        Assert.True(Obj(GameOver + "/WatchVideoHolder").activeSelf);
        // Doubling the reward turns the shown 25 coins into 50 and hides the watch-video offer.
        Frame.DoubleMoney();
        Assert.Equal("50", Obj(GameOver + "/CoinsFinalSlot/CoinsFinalSlotText").GetComponent<Text>().text);
        Assert.False(Obj(GameOver + "/WatchVideoHolder").activeSelf);
        // Without a video the no-purchase pop-up opens instead, and closing it also takes time
        // before it hides.
        Frame.WatchVideoAvailability(false);
        Assert.True(Obj("Canvas/PopUpNoInapp").activeSelf);
        Frame.CloseNoInappPopup();
        Host.Run(1f);
        Assert.False(Obj("Canvas/PopUpNoInapp").activeSelf);

        // Exiting shows the loading holder and reaches LoadingAfterMiniGame within 2.1 seconds.
        Frame.ExitMiniGame();
        Assert.True(Obj("Canvas/GameLoadingHolderInMiniGames").activeSelf);
        Host.Run(2.1f);
        Assert.Equal("LoadingAfterMiniGame", SceneManager.GetActiveScene().name);

        // On a later load, with FoodCollectingTut already set, the tutorial and loading holder
        // stay hidden and play waits for TapScreenToStart.
        SceneManager.LoadScene("MemoryGame");
        Host.Frame();
        Host.Frame();
        Assert.False(Obj("Canvas/PopUpTutorial").activeSelf);
        Assert.False(Obj("Canvas/GameLoadingHolderInMiniGames").activeSelf);
        Assert.True(Obj("Canvas/PopUps/TapScreenToStart").activeSelf);
        Frame.TapScreenToStart();
        Assert.True(Frame.canPlay);
        Assert.False(Obj("Canvas/PopUps/TapScreenToStart").activeSelf);
    }

    [Fact]
    public void ButtonsHitByARaycast()
    {
        Open("MemoryGame", Build);
        // On open the internet check has completed and reports no connection.
        Assert.True(Script.internetCheckDone);
        Assert.False(Script.internetOK);
        Press("TutorialContinueButton");
        Assert.False(Script.tutorialHolder.activeSelf);

        Vector3 pause = OnScreen(Button("PauseScreenButton").transform.position);
        // A held button is scaled to 0.9 and returns to 1 on release.
        Host.Mouse(pause, true);
        Host.Frame();
        Assert.Equal(0.9f, Button("PauseScreenButton").transform.localScale.x, 3);
        Host.Mouse(pause, false);
        Host.Frame();
        Assert.Equal(1f, Button("PauseScreenButton").transform.localScale.x, 3);
        Assert.True(Script.pauseHolder.activeSelf);
        Assert.False(Script.canPlay);
        // While paused, RestartGameButton sits on layer 2, Unity's Ignore Raycast layer, and a
        // second press on pause records no mouseDownObject.
        Assert.Equal(2, Button("RestartGameButton").layer);
        Host.Mouse(pause, true);
        Host.Frame();
        Assert.Null(Script.mouseDownObject);
        Host.Mouse(pause, false);
        Press("ResumeGameButton");
        Assert.True(Script.canPlay);
        Assert.False(Script.pauseHolder.activeSelf);
        // Resuming restores play and puts RestartGameButton back on layer 0.
        Assert.Equal(0, Button("RestartGameButton").layer);

        Script.AddScore(4);
        Script.AddScore(6);
        // Scores add up, 4 + 6 = 10. The final pop-up moves the pause button to layer 2 while
        // restart stays on layer 0.
        Script.ShowFinal();
        Assert.Equal("10", Obj("FinalPopUpHolder/AnimationHolder/BlackPopUp/ScoreText").GetComponent<TextMesh>().text);
        Assert.Equal(2, Button("PauseScreenButton").layer);
        Assert.Equal(0, Button("RestartGameButton").layer);

        GameObject before = Obj("ButtonsScript");
        Press("RestartGameButton");
        // Unity's overloaded == reports the old object as null once it is destroyed, and the
        // reloaded scene starts with playerScore 0.
        Assert.True(before == null);
        Assert.Equal("MemoryGame", SceneManager.GetActiveScene().name);
        Assert.Equal(0, ButtonsScript.playerScore);

        Press("MainMenuButton");
        Host.Run(2.1f);
        Assert.Equal("LoadingAfterMiniGame", SceneManager.GetActiveScene().name);
        SceneManager.LoadScene("MemoryGame");
        Host.Frame();
        Press("ExitButton");
        // The exit button quits, which the host records in HasQuit.
        Assert.True(Host.HasQuit);
    }

    [Fact]
    public void TheTurnAlternatesAndSurvivesARestart()
    {
        // Each call reloads the map with levels 1 to 5 present and a start button on level 6,
        // gives GameManager two unlock entries, then clicks the button.
        void Click()
        {
            Open("Map", () =>
            {
                for (int i = 1; i <= 5; i++)
                    Obj("Canvas/Levels/" + i);
                Add<StartMiniGame>("Canvas/Levels/6/Mini/Start");
            });
            GameManager.instance.miniGamesLevelUnlock = new[] { new MiniGameUnlockData(), new MiniGameUnlockData() };
            Host.Click(Obj("Canvas/Levels/6/Mini/Start"));
            Host.Frame();
        }
        Click();
        Assert.Equal("MemoryGame", SceneManager.GetActiveScene().name);
        Click();
        Assert.Equal("MiniGameFruitSlice", SceneManager.GetActiveScene().name);
        // The alternation carries on across each Host.Restart.
        Host.Restart();
        Click();
        Assert.Equal("MemoryGame", SceneManager.GetActiveScene().name);
        Host.Restart();
        Click();
        Assert.Equal("MiniGameFruitSlice", SceneManager.GetActiveScene().name);
    }
}
