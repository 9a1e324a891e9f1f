using UnityEngine;
using Xunit;

public class GlobalVariablesTests : Play
{
    [Fact]
    public void SavedProgress()
    {
        PlayerPrefs.SetString("Unlocked", "1,2,5,");
        PlayerPrefs.SetString("Finished", "1,");
        PlayerPrefs.Save();
        Host.AddScene("health", () => Add<GlobalVariables>("GlobalVariables"));
        Host.Restart();
        Host.LoadFirstScene("health");
        Assert.Equal(new[] { 1, 2, 5 }, GlobalVariables.unlockedLevels);
        Assert.Equal(new[] { 1 }, GlobalVariables.finishedLevels);

        GlobalVariables.unlockedLevels.Add(6);
        GlobalVariables.SaveUnlockedLevelsToPrefs();
        GlobalVariables.finishedLevels.Add(2);
        GlobalVariables.SaveFinished();
        Host.Restart();
        Host.LoadFirstScene("health");
        Assert.Equal(new[] { 1, 2, 5, 6 }, GlobalVariables.unlockedLevels);
        Assert.Equal(new[] { 1, 2 }, GlobalVariables.finishedLevels);
    }
}
