/*
 * Holds game-wide static state and mirrors it to PlayerPrefs. On Awake the object survives scene
 * loads, creates the level lists and loads every saved value. Other scripts read the statics and
 * call the Save methods after changing them. Level lists are stored as comma-terminated number
 * strings, and tutorial flags as the text true.
 */
using UnityEngine.SceneManagement;
using System.Collections.Generic;
using UnityEngine;

public class GlobalVariables : MonoBehaviour
{
    public static string SceneToLoad = string.Empty;
    public static int RVID = 7, BannerID = 1, ExitInterStitialID = 3, BackInterStitialID = 4, CheckInterStitialID = 5;

    public static bool justLoaded = true; //when the welcome animation plays
    public static bool showBackInterstitial;  //when the player goes back from an open level
    public static bool showCheckInterstitial;  //when the player presses the check button

    //play new level in sequence
    public static int nextToPlay = 1;
    public static bool levelLoad;

    //Tutorials done?
    public static bool CGTutorialPassed;
    public static bool GFTutorialPassed;
    public static bool FSTutorialPassed;

    public static string applicationID;

    /// <summary>
    /// Created in Awake, and the Load methods add to them, so Awake must run before any of those
    /// methods.
    /// </summary>
    public static List<int> unlockedLevels;
    public static List<int> finishedLevels;

    public static bool removeAds;


    /// <summary>
    /// Holds -1 when nothing has been saved yet.
    /// </summary>
    public static int lastFinished;


    private void Awake()
    {
        DontDestroyOnLoad(gameObject);

        print(PlayerPrefs.GetString("Unlocked"));
        // These lists must exist before the loaders below, because the loaders add into them.
        unlockedLevels = new List<int>();
        finishedLevels = new List<int>();

        LoadFinished();
        LoadUnlockedLevelsFromPrefs();
        LoadNextToPlay();
        LoadMiniGameType();
        LoadLastFinished();
        LoadTutorialVars();

        print(unlockedLevels);
        applicationID = "com.Garden.Makeover.Ideas.Games.Girls.Boys";
    }


    /// <summary>
    /// Adds each number from the Unlocked string to the list. A number counts only once a comma
    /// ends it, so "1,2,5," gives 1, 2 and 5, and digits after the last comma are ignored. With no
    /// saved key, only level 1 is added.
    /// </summary>
    public static void LoadUnlockedLevelsFromPrefs()
    {
        //Load from PlayerPrefs

        if (PlayerPrefs.HasKey("Unlocked"))
        {
            string s = PlayerPrefs.GetString("Unlocked");
            // Split the string into numbers
            string numberString = string.Empty;
            foreach (char c in s)
            {
                if (c != ',')
                    numberString += c;
                else
                {
                    // int.Parse throws on any piece that is not a number, such as an empty piece
                    // between two commas.
                    unlockedLevels.Add(int.Parse(numberString));
                    numberString = string.Empty;
                }
            }
        }
        else
        {
            unlockedLevels.Add(1);
        }
    }

    /// <summary>
    /// Writes each level followed by a comma, so [1, 2] becomes "1,2,", the form the loader
    /// expects; an empty list writes an empty string.
    /// </summary>
    public static void SaveUnlockedLevelsToPrefs()
    {
        string c = string.Empty;

        foreach (int i in unlockedLevels)
        {
            c += i.ToString() + ',';
        }

        PlayerPrefs.SetString("Unlocked", c);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// When nextToPlay is 1, nothing is written and any value already stored stays.
    /// </summary>
    public static void SaveNextToPlay()
    {
        if (nextToPlay == 1)
            return;
        PlayerPrefs.SetInt("Next", nextToPlay);
        PlayerPrefs.Save();
    }

    public static void LoadNextToPlay()
    {

        if (PlayerPrefs.HasKey("Next"))
            nextToPlay = PlayerPrefs.GetInt("Next");
        else
            nextToPlay = 1;
    }

    /// <summary>
    /// Stores the enum name. Unlike the other Save methods it does not call PlayerPrefs.Save, so
    /// the value relies on a later save to reach disk.
    /// </summary>
    public static void SaveMiniGameType()
    {
        PlayerPrefs.SetString("MGT", StartMiniGame.miniGameType.ToString());
    }

    /// <summary>
    /// Any stored text other than Memory is read as FruitSlice, and with no key the turn starts at
    /// Memory.
    /// </summary>
    public static void LoadMiniGameType()
    {
        if (PlayerPrefs.HasKey("MGT"))
        {
            if (PlayerPrefs.GetString("MGT") == "Memory")
            {
                StartMiniGame.miniGameType = MiniGameType.Memory;
            }
            else
            {
                StartMiniGame.miniGameType = MiniGameType.FruitSlice;
            }
        }
        else
            StartMiniGame.miniGameType = MiniGameType.Memory;
    }

    public static void LoadLastFinished()
    {
        if (PlayerPrefs.HasKey("LastFinished"))
            lastFinished = PlayerPrefs.GetInt("LastFinished");
        else
            lastFinished = -1;
    }

    public static void SaveLastFinished()
    {
        PlayerPrefs.SetInt("LastFinished", lastFinished);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Each pass method sets its flag at once and saves the text true, so LoadTutorialVars restores
    /// the flag on the next start.
    /// </summary>
    public static void CGTutorialPass()
    {
        CGTutorialPassed = true;
        PlayerPrefs.SetString("CGTut", "true");
        PlayerPrefs.Save();
    }
    public static void GFTutorialPass()
    {
        GFTutorialPassed = true;
        PlayerPrefs.SetString("GFTut", "true");
        PlayerPrefs.Save();
    }
    public static void FSTutorialPass()
    {
        FSTutorialPassed = true;
        PlayerPrefs.SetString("FSTut", "true");
        PlayerPrefs.Save();
    }

    /// <summary>
    /// A key holding true sets its flag and a missing key clears it; any other stored text leaves
    /// the flag as it was.
    /// </summary>
    public static void LoadTutorialVars()
    {
        if (PlayerPrefs.HasKey("CGTut"))
        {
            if (PlayerPrefs.GetString("CGTut") == "true")
                CGTutorialPassed = true;
        }
        else
            CGTutorialPassed = false;

        if (PlayerPrefs.HasKey("GFTut"))
        {
            if (PlayerPrefs.GetString("GFTut") == "true")
                GFTutorialPassed = true;
        }
        else
            GFTutorialPassed = false;

        if (PlayerPrefs.HasKey("FSTut"))
        {
            if (PlayerPrefs.GetString("FSTut") == "true")
                FSTutorialPassed = true;
        }
        else
            FSTutorialPassed = false;
    }

    /// <summary>
    /// Uses the same comma-terminated parsing as the unlocked loader, but with no saved key the
    /// finished list stays empty.
    /// </summary>
    public static void LoadFinished()
    {
        if (PlayerPrefs.HasKey("Finished"))
        {
            string s = PlayerPrefs.GetString("Finished");
            // Split the string into numbers
            string numberString = string.Empty;
            foreach (char c in s)
            {
                if (c != ',')
                    numberString += c;
                else
                {
                    finishedLevels.Add(int.Parse(numberString));
                    numberString = string.Empty;
                }
            }
        }
    }

    public static void SaveFinished()
    {
        string c = string.Empty;

        foreach (int i in finishedLevels)
        {
            c += i.ToString() + ',';
        }

        PlayerPrefs.SetString("Finished", c);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Turns off Unity's default logger, which silences Debug.Log output.
    /// </summary>
    public void DisableLog()
    {
        Debug.logger.logEnabled = false;
    }
}
