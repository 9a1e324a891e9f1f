/*
 * Checks the launch path. Launch builds a health scene whose Constant carries the channel, with a
 * null channel marking a test build, and whose Health component gets a Notice object. It records
 * each loaded scene's name, loads the first scene and runs two frames. The tests cover the return
 * to Splash, the language pref and the health notice for each channel.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class StartUpTests : Play
{
    private readonly List<string> scenes = new List<string>();
    private GameObject notice;

    private void Launch(string firstScene, string channel)
    {
        Host.AddScene("health", () =>
        {
            Constant constant = Add<Constant>("Constant");
            constant.isTest = channel == null;
            constant.sChannel = channel;
            notice = Obj("Notice");
            Add<Health>("Health").health = notice;
        });
        // Recording every load lets the order of scenes be asserted.
        SceneManager.sceneLoaded += (scene, mode) => scenes.Add(scene.name);
        Host.LoadFirstScene(firstScene);
        Host.Frame();
        Host.Frame();
    }

    [Fact]
    public void StartUp()
    {
        Launch("Splash", null);
        // Launching at Splash goes through health first and then back to Splash.
        Assert.Equal(new[] { "Splash", "health", "Splash" }, scenes);
        Assert.False(notice.activeSelf);
        Assert.Equal("zh", PlayerPrefs.GetString("lang"));

        Host.AddScene("Intro", () => Add<IntroLoading>("Intro"));
        SceneManager.LoadScene("Intro");
        Host.Frame();
        Object.FindObjectOfType<IntroLoading>().LoadSpashScreen();
        Host.Frame();
        Assert.Equal("Splash", SceneManager.GetActiveScene().name);
    }

    /// <summary>
    /// Rows give the channel, whether the notice shows, and the language. Only "xiaomi" shows the
    /// notice and stays in health, "overseas" picks "en", and after 3 seconds every row has reached
    /// Splash.
    /// </summary>
    [Theory]
    [InlineData("none", false, "zh")]
    [InlineData("overseas", false, "en")]
    [InlineData("hwedu", false, "zh")]
    [InlineData("xiaomi", true, "zh")]
    public void HealthNoticePerChannel(string channel, bool shown, string lang)
    {
        Launch("health", channel);
        Assert.Equal(shown, notice.activeSelf);
        Assert.Equal(lang, PlayerPrefs.GetString("lang"));
        Assert.Equal(shown ? "health" : "Splash", SceneManager.GetActiveScene().name);
        Host.Run(3f);
        Assert.Equal("Splash", SceneManager.GetActiveScene().name);
    }
}
