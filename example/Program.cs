/*
 * The start: plays the Unity player's part with the engine stand-in's host part. It builds the
 * scenes on the start path with the objects their scripts look up, loads the first scene, runs
 * frames and clicks as a player would: Splash, Play, then level 1 on the map. Progress stays in
 * PlayerPrefs under persistentDataPath, so the next run starts from it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// BuildMap hands these three sprites to Map, and Main tells them apart only by name when it
    /// prints the state of a level that is neither locked nor finished.
    /// </summary>
    private static readonly Sprite locked = new Sprite { name = "locked" };
    private static readonly Sprite nextToPlay = new Sprite { name = "next to play" };
    private static readonly Sprite played = new Sprite { name = "played" };
    /// <summary>
    /// BuildMap indexes this with (i - 1) % 4, so map levels 1 to 8 go through the four types
    /// twice: for example, levels 1 and 5 are CleaningGarden and levels 4 and 8 are FlowerShop.
    /// </summary>
    private static readonly LevelType[] mapLevels = { LevelType.CleaningGarden, LevelType.GardenDecoration, LevelType.GardeningFlowers, LevelType.FlowerShop };

    public static void Main()
    {
        // Each scene name is paired with a builder that makes that scene's objects. The health
        // scene gets the single objects the scripts reach by name or type, such as GameManager,
        // SoundManager and GlobalVariables.
        Host.AddScene("health", BuildHealth);
        Host.AddScene("Splash", () => Make("SplashButton", null).AddComponent<BackToHomeOnClick>());
        Host.AddScene("Home", () => Make("PlayButton", Make("Canvas", null)).AddComponent<BackToMapOnClick>());
        Host.AddScene("TransitionScene", () =>
        {
            Make("TransitionScene", null).AddComponent<TransitionScene>();
            Make("Canvas", null).AddComponent<MenuManager>();
        });
        Host.AddScene("Map", BuildMap);
        Host.AddScene("CleaningGarden1", BuildCleaningGarden);
        // Printing every load makes the output show the path the run takes, scene by scene.
        SceneManager.sceneLoaded += (scene, mode) => Console.WriteLine("== scene " + scene.name);

        Console.WriteLine("Saved progress in " + Application.persistentDataPath);
        Host.LoadFirstScene("health");
        Host.Run(1f);
        Host.Click(GameObject.Find("SplashButton"));
        Host.Run(1f);
        Host.Click(GameObject.Find("Canvas/PlayButton"));
        Host.Run(3.5f);

        // By this point the Map scene's Canvas is the one found. The path below it follows the
        // chain of objects BuildMap makes.
        Transform levels = GameObject.Find("Canvas").transform.Find("MapMenu/AnimationHolder/Body/Scroll View/Viewport/Map/Levels");
        foreach (Transform level in levels)
        {
            // The children are read by position, in the order BuildMap adds them: 0 is Path, 1 is
            // Button and 2 is Finished. A level that is not locked counts as finished when
            // Finished is active; otherwise the state is the name of the sprite on its Button
            // image.
            string state = level.GetComponent<LevelOnMapScript>().locked ? "locked"
                : level.GetChild(2).gameObject.activeSelf ? "finished" : level.GetChild(1).GetComponent<Image>().sprite.name;
            Console.WriteLine("map level " + level.name + ": " + state);
        }

        // Child 0 is map level 1, which BuildMap sets up as a CleaningGarden level with
        // levelToLoad 1.
        Host.Click(levels.GetChild(0).gameObject);
        Host.Run(3.5f);
        // This path matches the hierarchy BuildCleaningGarden makes, so the Text component found
        // is the one it added under HintCloud.
        Console.WriteLine("instruction: " + GameObject.Find("Canvas/CleaningGardenView/AnimationHolder/Body/HintCloud/Text").GetComponent<Text>().text);
        Application.Quit();
    }

    /// <summary>
    /// A null parent leaves the new object as a root of the scene being built.
    /// </summary>
    private static GameObject Make(string name, GameObject parent)
    {
        GameObject go = new GameObject(name);
        if (parent != null)
            go.transform.SetParent(parent.transform);
        return go;
    }

    private static void BuildHealth()
    {
        GameObject constant = Make("Constant", null);
        constant.AddComponent<Constant>();
        constant.AddComponent<RewardNode>();
        // The object given to Health's health field is a separate root named Notice, not a child
        // of Health.
        Make("Health", null).AddComponent<Health>().health = Make("Notice", null);
        Make("GlobalVariables", null).AddComponent<GlobalVariables>();
        Make("SoundManager", null).AddComponent<SoundManager>();

        GameManager gameManager = Make("GameManager", null).AddComponent<GameManager>();
        // There is one cleaning level: 3 leaves, 2 trash and 1 web. Branches, broomable, stains
        // and foams keep the struct default of 0, and there are seven instructions.
        gameManager.cleaningGardenLevels = new[]
        {
            new CleaningGardenLevel
            {
                numberOfLeaves = 3, numberOfTrash = 2, numberOfWebs = 1,
                instructions = new List<string> { "Put the trash in the bin.", "Rake the leaves.", "Sweep the path.", "Clip the hedge.", "Spray the stains.", "Wipe the foam.", "Dust off the webs." }
            }
        };
    }

    private static void BuildMap()
    {
        GameObject canvas = Make("Canvas", null);
        canvas.AddComponent<MenuManager>();
        Map map = canvas.AddComponent<Map>();
        map.lockedSprite = locked;
        map.nextToPlaySprite = nextToPlay;
        map.playedSprite = played;

        // Read inside out, this makes the chain Canvas/MapMenu/AnimationHolder/Body/Scroll
        // View/Viewport/Map. That is the path Main searches below the Canvas before it adds
        // Levels.
        GameObject mapObject = Make("Map", Make("Viewport", Make("Scroll View", Make("Body", Make("AnimationHolder", Make("MapMenu", canvas))))));
        GameObject levels = Make("Levels", mapObject);
        GameObject miniPopUps = Make("MiniPopUps", mapObject);
        // levelToLoad is (i - 1) / 4 + 1, so levels 1 to 4 get 1 and levels 5 to 8 get 2. For
        // example, i = 6 gives 5 / 4 + 1 = 2.
        for (int i = 1; i <= 8; i++)
        {
            GameObject level = Make(i.ToString(), levels);
            LevelOnMapScript script = level.AddComponent<LevelOnMapScript>();
            script.mapLevelNumber = i;
            script.levelType = mapLevels[(i - 1) % 4];
            script.levelToLoad = (i - 1) / 4 + 1;
            // The order of these three children matters, because Main reads them by index:
            // Button's Image at 1 and Finished at 2.
            Make("Path", level).AddComponent<Image>();
            Make("Button", level).AddComponent<Image>();
            // Finished and each MiniPopUp start inactive, so a level shows as finished only once
            // something activates its Finished child.
            Make("Finished", level).SetActive(false);
            Make("MiniPopUp" + i, miniPopUps).SetActive(false);
        }
    }

    private static void BuildCleaningGarden()
    {
        // This builds Canvas/CleaningGardenView/AnimationHolder/Body, the same path Main uses to
        // read the hint text.
        GameObject body = Make("Body", Make("AnimationHolder", Make("CleaningGardenView", Make("Canvas", null))));
        // The Tools object is tagged so it can be found by tag rather than by name.
        Make("Tools", body).tag = "Tools";
        Make("Text", Make("HintCloud", body)).AddComponent<Text>();
        GameObject tutorial = Make("Tutorial", body);
        tutorial.AddComponent<Animator>();
        // Three trigger names are given for the cleaning garden tutorial.
        tutorial.AddComponent<TutorialScript>().animationTriggersCleaningGarden = new[] { "hand", "rake", "duster" };
    }
}
