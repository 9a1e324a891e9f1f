/*
 * Checks how GlobalVariables reads progress from PlayerPrefs and writes it back. Wake loads a
 * health scene that holds only GlobalVariables, so the values asserted afterwards are whatever
 * that load made of the prefs the test set. The tests cover a save-and-reload round trip,
 * defaults, the comma-ended list format, tutorial flags and the mini-game type, the map's reset
 * button, and GameManager finishing and unlocking levels.
 */
using UnityEngine;
using Xunit;

public class ProgressTests : Play
{
    private void Wake()
    {
        Host.AddScene("health", () => Add<GlobalVariables>("GlobalVariables"));
        // The host restarts before each load, so the second Wake in SavedProgress checks values
        // that came back from the saved prefs.
        Host.Restart();
        Host.LoadFirstScene("health");
    }

    [Fact]
    public void SavedProgress()
    {
        // Lists are stored as numbers that each end with a comma, so "1,2,5," loads as {1, 2, 5}.
        PlayerPrefs.SetString("Unlocked", "1,2,5,");
        PlayerPrefs.SetString("Finished", "1,");
        PlayerPrefs.SetInt("Next", 2);
        // The mini-game type is stored under its enum name.
        PlayerPrefs.SetString("MGT", "FruitSlice");
        PlayerPrefs.SetInt("LastFinished", 1);
        PlayerPrefs.SetString("CGTut", "true");
        Wake();
        Assert.Equal(new[] { 1, 2, 5 }, GlobalVariables.unlockedLevels);
        Assert.Equal(new[] { 1 }, GlobalVariables.finishedLevels);
        Assert.Equal(2, GlobalVariables.nextToPlay);
        Assert.Equal(MiniGameType.FruitSlice, StartMiniGame.miniGameType);
        Assert.Equal(1, GlobalVariables.lastFinished);
        Assert.True(GlobalVariables.CGTutorialPassed);
        // GFTut was never set, so its flag stays false.
        Assert.False(GlobalVariables.GFTutorialPassed);

        GlobalVariables.unlockedLevels.Add(6);
        GlobalVariables.SaveUnlockedLevelsToPrefs();
        GlobalVariables.finishedLevels.Add(2);
        GlobalVariables.SaveFinished();
        GlobalVariables.nextToPlay = 6;
        GlobalVariables.SaveNextToPlay();
        GlobalVariables.lastFinished = 2;
        GlobalVariables.SaveLastFinished();
        // FSTutorialPass must both set and save the flag, since the flag reads true after the next
        // Wake.
        GlobalVariables.FSTutorialPass();
        StartMiniGame.miniGameType = MiniGameType.Memory;
        GlobalVariables.SaveMiniGameType();
        Wake();
        Assert.Equal(new[] { 1, 2, 5, 6 }, GlobalVariables.unlockedLevels);
        Assert.Equal(new[] { 1, 2 }, GlobalVariables.finishedLevels);
        Assert.Equal(6, GlobalVariables.nextToPlay);
        Assert.Equal(2, GlobalVariables.lastFinished);
        Assert.True(GlobalVariables.FSTutorialPassed);
        Assert.Equal(MiniGameType.Memory, StartMiniGame.miniGameType);
    }

    [Fact]
    public void DefaultsWithoutSavedKeys()
    {
        Wake();
        Assert.Equal(new[] { 1 }, GlobalVariables.unlockedLevels);
        Assert.Empty(GlobalVariables.finishedLevels);
        Assert.Equal(1, GlobalVariables.nextToPlay);
        // With no saved keys, only level 1 is unlocked, the next level to play is 1, and -1 marks
        // that nothing has been finished.
        Assert.Equal(-1, GlobalVariables.lastFinished);
        Assert.Equal(MiniGameType.Memory, StartMiniGame.miniGameType);
        Assert.False(GlobalVariables.CGTutorialPassed);
    }

    [Fact]
    public void ANumberCountsOnlyOnceACommaEndsIt()
    {
        // The trailing "7" has no comma, so it is dropped, while "12" counts as one number rather
        // than 1 and 2; "3" on its own gives an empty list.
        PlayerPrefs.SetString("Unlocked", "1,12,7");
        PlayerPrefs.SetString("Finished", "3");
        Wake();
        Assert.Equal(new[] { 1, 12 }, GlobalVariables.unlockedLevels);
        Assert.Empty(GlobalVariables.finishedLevels);
    }

    [Fact]
    public void OnlyTrueSetsATutorialFlagAndOnlyMemoryIsTheMemoryTurn()
    {
        // "yes" is not "true": reloading leaves GFTutorialPassed as it was set, while
        // CGTutorialPassed, which has no saved key, is set back to false. "Other" is not "Memory",
        // so it loads as FruitSlice.
        PlayerPrefs.SetString("GFTut", "yes");
        PlayerPrefs.SetString("MGT", "Other");
        Wake();
        GlobalVariables.GFTutorialPassed = true;
        GlobalVariables.LoadTutorialVars();
        Assert.True(GlobalVariables.GFTutorialPassed);
        GlobalVariables.CGTutorialPassed = true;
        GlobalVariables.LoadTutorialVars();
        Assert.False(GlobalVariables.CGTutorialPassed);
        Assert.Equal(MiniGameType.FruitSlice, StartMiniGame.miniGameType);
    }

    [Fact]
    public void ResetProgress()
    {
        PlayerPrefs.SetString("Unlocked", "1,2,5,");
        PlayerPrefs.SetString("Finished", "1,");
        PlayerPrefs.SetInt("Next", 5);
        PlayerPrefs.SetString("CGTut", "true");
        // GD1 stands for per-level data that the reset is expected to delete along with Unlocked.
        PlayerPrefs.SetString("GD1", "0,1,");
        Open("Map", () => Add<ButtonResetMapOnClick>("Reset"));
        Host.Click(Obj("Reset"));
        Assert.Equal(new[] { 1 }, GlobalVariables.unlockedLevels);
        Assert.Empty(GlobalVariables.finishedLevels);
        Assert.Equal(1, GlobalVariables.nextToPlay);
        Assert.False(GlobalVariables.CGTutorialPassed);
        Assert.False(PlayerPrefs.HasKey("GD1"));
        Assert.False(PlayerPrefs.HasKey("Unlocked"));
    }

    /// <summary>
    /// Each row gives the saved list, the level finished, the next level before, and the expected
    /// list and next level. "1," then finishing 1 adds 5 and next stays 1; "1,2," adds 5 and moves
    /// next to 2; "1,2,4," finishing 4 adds nothing and next stays 4.
    /// </summary>
    [Theory]
    [InlineData("1,", 1, 1, new[] { 1, 5 }, 1)]
    [InlineData("1,2,", 1, 1, new[] { 1, 2, 5 }, 2)]
    [InlineData("1,2,4,", 4, 4, new[] { 1, 2, 4 }, 4)]
    public void FinishingAMapLevel(string saved, int level, int nextBefore, int[] unlocked, int nextAfter)
    {
        PlayerPrefs.SetString("Unlocked", saved);
        PlayerPrefs.SetInt("Next", nextBefore);
        // With no builder, the level scene adds nothing, and only GameManager.FinishLevel is
        // exercised.
        Open("CleaningGarden1", null);
        GameManager.instance.mapLevelNumber = level;
        GameManager.instance.FinishLevel(false);
        Assert.Equal(unlocked, GlobalVariables.unlockedLevels);
        Assert.Equal(new[] { level }, GlobalVariables.finishedLevels);
        Assert.Equal(nextAfter, GlobalVariables.nextToPlay);
        // The prefs are read after a restart, so these checks prove the values were written to
        // PlayerPrefs and not just held in memory.
        Host.Restart();
        Assert.Equal(level + ",", PlayerPrefs.GetString("Finished"));
        Assert.Equal(level, PlayerPrefs.GetInt("LastFinished"));
    }

    [Fact]
    public void UnlockingTheLevelAfterTheNextToPlayMovesItOn()
    {
        Open("Map", null);
        // With next at 1, unlocking 2, the level right after it, moves next to 2; unlocking 6 then
        // leaves it at 2 because 6 is not the level after 2.
        GameManager.instance.UnlockLevel(2);
        Assert.Equal(2, GlobalVariables.nextToPlay);
        GameManager.instance.UnlockLevel(6);
        Assert.Equal(2, GlobalVariables.nextToPlay);
        Assert.Equal(new[] { 1, 2, 6 }, GlobalVariables.unlockedLevels);
    }
}
