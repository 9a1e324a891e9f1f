/*
 * Runs the fruit slice mini game from the map. Launch opens Map with start buttons for levels 1 to
 * 6, selects the fruit slice type and registers a MiniGameFruitSlice scene built by Build. It then
 * clicks level 6's start and runs one frame. Build wires a spawner with an apple prefab and a bomb
 * prefab, a five-second stopwatch, the slicing manager, a destroyer and three sound sources. Swipe
 * turns a world position into a mouse drag across it.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class FruitSliceTests : Play
{
    private void Build(float bombDelay)
    {
        Add<Camera>("Main Camera");
        Obj("Main Camera").tag = "MainCamera";
        FruitSpawner spawner = Add<FruitSpawner>("FruitSpawner");
        spawner.fruit = new[] { Prefab("Apple", "Fruit") };
        spawner.bombPrefab = Prefab("Bomb", "Bomb");
        spawner.fruitSpeed = 500;
        spawner.velOffset = 50;
        spawner.fruitSpawnDelay = 2;
        spawner.bombSpawnDelay = bombDelay;
        Add<SpriteSlicer2DDemoManager>("FruitSliceController").pointsText = Add<Text>("Canvas/Points");
        StopwatchScript stopwatch = Add<StopwatchScript>("Stopwatch");
        stopwatch.timerText = Add<Text>("Canvas/Time");
        stopwatch.startingTime = 5;
        Add<FruitDestroyer>("FruitDestroyer");
        Add<MenuManager>("Canvas");
        PopUp("Canvas/PopUps/PopUpTimeUp");
        MessagePopUp();
        foreach (string sound in new[] { "bomb", "sliceFruit", "splashFruit" })
        {
            AudioSource source = Add<AudioSource>("SoundManager/" + sound);
            source.clip = new AudioClip();
            // Reflection stores each source into the public SoundManager field whose name equals
            // the sound name, so the names must match those fields.
            typeof(SoundManager).GetField(sound).SetValue(SoundManager.Instance, source);
        }
    }

    // A prefab kept far off the screen.
    private GameObject Prefab(string name, string tag)
    {
        Add<Rigidbody2D>("Prefabs/" + name);
        Add<BoxCollider2D>("Prefabs/" + name);
        Obj("Prefabs/" + name).tag = tag;
        Obj("Prefabs").transform.position = new Vector3(1000, 1000, 0);
        Obj("Prefabs/" + name).transform.position = new Vector3(1000, 1000, 0);
        return Obj("Prefabs/" + name);
    }

    /// <summary>
    /// Presses 100 screen units left of the point, moves to 100 right of it, then releases, running
    /// a frame after each step. The cut is expected to enter at x - 0.5 and leave at x + 0.5 in
    /// world units.
    /// </summary>
    private void Swipe(Vector3 world)
    {
        Vector3 screen = OnScreen(world);
        Host.Mouse(screen - new Vector3(100, 0, 0), true);
        Host.Frame();
        Host.Mouse(screen + new Vector3(100, 0, 0), true);
        Host.Frame();
        Host.Mouse(screen + new Vector3(100, 0, 0), false);
        Host.Frame();
    }

    private void Launch(float bombDelay)
    {
        Open("Map", () =>
        {
            for (int i = 1; i <= 6; i++)
                Add<StartMiniGame>("Canvas/Levels/" + i + "/Mini/Start");
        });
        StartMiniGame.miniGameType = MiniGameType.FruitSlice;
        // The test expects level 6 to read pointsToScore 1 from the second entry; the first
        // entry's 9 points is not used.
        GameManager.instance.miniGamesLevelUnlock = new[] { new MiniGameUnlockData { pointsToScore = 9 }, new MiniGameUnlockData { pointsToScore = 1 } };
        Host.AddScene("MiniGameFruitSlice", () => Build(bombDelay));
        Host.Click(Obj("Canvas/Levels/6/Mini/Start"));
        Host.Frame();
    }

    [Fact]
    public void TheFruitSliceGame()
    {
        Launch(100);
        Assert.Equal("MiniGameFruitSlice", SceneManager.GetActiveScene().name);
        Assert.Equal((6, 1), (SpriteSlicer2DDemoManager.levelToUnlock, SpriteSlicer2DDemoManager.pointsToScore));
        // Starting the game is expected to reset miniGameType to Memory.
        Assert.Equal(MiniGameType.Memory, StartMiniGame.miniGameType);
        // With fruitSpawnDelay 2, 2.1 s spawns one apple at y -6. Its upward force is fruitSpeed
        // 500 give or take velOffset 50.
        Host.Run(2.1f);
        GameObject apple = GameObject.Find("Apple(Clone)");
        Assert.Equal(-6f, apple.transform.position.y);
        Assert.InRange(apple.GetComponent<Rigidbody2D>().force.y, 450, 550);

        float x = apple.transform.position.x;
        Swipe(apple.transform.position);
        // Unity's overloaded == is true for a destroyed object, so this checks that the slice
        // destroyed the apple.
        Assert.True(apple == null);
        Assert.Equal("1", Obj("Canvas/Points").GetComponent<Text>().text);
        SpriteSlicer2DSliceInfo cut = Obj("FruitSliceController").GetComponent<SpriteSlicer2DDemoManager>().slicedSpriteInfo.Single();
        Assert.Equal(x - 0.5f, cut.SliceEnterWorldPosition.x, 3);
        Assert.Equal(x + 0.5f, cut.SliceExitWorldPosition.x, 3);
        Assert.True(SoundManager.Instance.sliceFruit.isPlaying && SoundManager.Instance.splashFruit.isPlaying);

        // Three more seconds use up the five-second stopwatch. One point against the one required
        // unlocks level 6.
        Host.Run(3f);
        Assert.Equal("0", Obj("Canvas/Time").GetComponent<Text>().text);
        Assert.False(Obj("FruitSpawner").GetComponent<FruitSpawner>().enabled);
        Assert.Contains(6, GlobalVariables.unlockedLevels);
        Assert.Equal("Level successfully unlocked!", MessageText("Message"));
    }

    [Fact]
    public void ABombEndsTheRound()
    {
        // A bomb delay of 0.5 s makes the bomb appear before the first fruit, which comes at 2 s.
        Launch(0.5f);
        Host.Run(0.6f);
        GameObject bomb = GameObject.Find("Bomb(Clone)");
        Swipe(bomb.transform.position);
        Assert.True(SoundManager.Instance.bomb.isPlaying);
        // Slicing the bomb stops the stopwatch and the slicer and shows PopUpTimeUp without
        // unlocking. The time text then stays frozen.
        Assert.True(StopwatchScript.stopTimer);
        Assert.False(Obj("FruitSliceController").GetComponent<SpriteSlicer2DDemoManager>().enabled);
        Assert.True(Obj("Canvas/PopUps/PopUpTimeUp").activeSelf);
        Assert.DoesNotContain(6, GlobalVariables.unlockedLevels);
        string time = Obj("Canvas/Time").GetComponent<Text>().text;
        Host.Run(2f);
        Assert.Equal(time, Obj("Canvas/Time").GetComponent<Text>().text);
    }

    [Fact]
    public void TheFruitDestroyerRemovesWhatReachesIt()
    {
        Launch(100);
        Host.Run(2.1f);
        GameObject apple = GameObject.Find("Apple(Clone)");
        // OnTriggerEnter2D is sent directly with the apple's collider, and destruction is checked
        // after a frame.
        Host.Message(Obj("FruitDestroyer"), "OnTriggerEnter2D", apple.GetComponent<BoxCollider2D>());
        Host.Frame();
        Assert.True(apple == null);
    }
}
