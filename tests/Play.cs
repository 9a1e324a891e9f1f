using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts as a fresh install, with its prefs in its own folder and the game's log
/// caught, and builds only the objects its job looks up.
/// </summary>
public abstract class Play
{
    private readonly Dictionary<string, GameObject> made = new Dictionary<string, GameObject>();
    protected readonly StringWriter log = new StringWriter();

    protected Play()
    {
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", Path.Combine(Path.GetTempPath(), "game-tests", GetType().Name));
        Host.Reset();
        Console.SetOut(log);
    }

    /// <summary>
    /// Finds or makes the object at a path of names such as "Canvas/PopUps/PopUpTimeUp".
    /// </summary>
    protected GameObject Obj(string path)
    {
        if (made.TryGetValue(path, out GameObject go) && go != null)
            return go;
        int slash = path.LastIndexOf('/');
        go = new GameObject(path.Substring(slash + 1));
        if (slash > 0)
            go.transform.SetParent(Obj(path.Substring(0, slash)).transform);
        return made[path] = go;
    }

    /// <summary>
    /// Where a world point is on the screen, for a camera at the origin (108 pixels a unit).
    /// </summary>
    protected static Vector3 OnScreen(Vector3 world)
    {
        return new Vector3(world.x * 108 + 960, world.y * 108 + 540, 0);
    }

    protected T Add<T>(string path) where T : Component, new()
    {
        return Obj(path).AddComponent<T>();
    }

    /// <summary>
    /// A pop-up as the scenes lay them out: a Menu with its Animator, hidden.
    /// </summary>
    protected GameObject PopUp(string path)
    {
        Add<Animator>(path);
        Add<Menu>(path);
        Obj(path).SetActive(false);
        return Obj(path);
    }

    /// <summary>
    /// The message pop-up, with the Title and Message texts that MenuManager writes.
    /// </summary>
    protected void MessagePopUp()
    {
        PopUp("Canvas/PopUps/PopUpMessage");
        Add<Text>("Canvas/PopUps/PopUpMessage/AnimationHolder/Body/Title");
        Add<Text>("Canvas/PopUps/PopUpMessage/AnimationHolder/Body/Message");
    }

    protected string MessageText(string name)
    {
        return Obj("Canvas/PopUps/PopUpMessage/AnimationHolder/Body/" + name).GetComponent<Text>().text;
    }

    /// <summary>
    /// Starts the game in the health scene with its persistent managers, once a launch, then loads
    /// the scene.
    /// </summary>
    protected void Open(string scene, Action build)
    {
        Host.AddScene("health", () =>
        {
            Add<Constant>("Constant");
            Add<RewardNode>("Constant");
            Add<GlobalVariables>("GlobalVariables");
            Add<SoundManager>("SoundManager");
            Add<GameManager>("GameManager");
        });
        if (build != null)
            Host.AddScene(scene, build);
        if (GameManager.instance == null)
            Host.LoadFirstScene("health");
        SceneManager.LoadScene(scene);
        Host.Frame();
        Host.Frame();
    }

    /// <summary>
    /// Opens a level from the map as a player does: through TransitionScene, after which
    /// GameManager.onSceneLoaded loads it. The scene's builder may set GameManager's level data.
    /// </summary>
    protected void Enter(LevelType type, int level, string scene, Action build)
    {
        Open("Map", () =>
        {
            LevelOnMapScript onMap = Add<LevelOnMapScript>("Level");
            onMap.levelType = type;
            onMap.levelToLoad = level;
            onMap.mapLevelNumber = level;
        });
        Host.AddScene("TransitionScene", () => Add<TransitionScene>("Transition"));
        Host.AddScene(scene, () =>
        {
            Add<Camera>("Main Camera");
            Obj("Main Camera").tag = "MainCamera";
            Add<MenuManager>("Canvas");
            build();
        });
        Host.Click(Obj("Level"));
        Host.Run(3.1f);
        Host.Frame();
    }
}
