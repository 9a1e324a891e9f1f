/*
 * Drives a Home scene through its language setting. Localized text and image components show
 * Chinese or English content, and a button toggles between the two. The starting language follows
 * the sales channel unless a language is already saved under the "lang" preference. Each test
 * builds its scene in the Open callback and then reads components back by path.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LanguageTests : Play
{
    private readonly Sprite zh = new Sprite(), en = new Sprite();

    [Fact]
    public void Language()
    {
        Open("Home", () =>
        {
            Add<Text>("Canvas/Play");
            Add<LocalizationText>("Canvas/Play").key = "play";
            Add<Image>("Canvas/Title");
            LocalizationImage title = Add<LocalizationImage>("Canvas/Title");
            title.zh = zh;
            title.en = en;
            Add<ButtonMgr>("Canvas/Lang").name = ButtonMgr.BTN.LANG;
        });
        Assert.Equal("开始游戏", Obj("Canvas/Play").GetComponent<Text>().text);
        Assert.Same(zh, Obj("Canvas/Title").GetComponent<Image>().sprite);
        Assert.True(Obj("Canvas/Lang").activeSelf);

        // Toggling takes effect after one frame, and the new choice is stored under "lang".
        Obj("Canvas/Lang").GetComponent<ButtonMgr>().changeLang();
        Host.Frame();
        Assert.Equal("Play", Obj("Canvas/Play").GetComponent<Text>().text);
        Assert.Same(en, Obj("Canvas/Title").GetComponent<Image>().sprite);
        Assert.Equal("en", PlayerPrefs.GetString("lang"));
    }

    [Theory]
    [InlineData("overseas", null, "en")]
    [InlineData("vivo", null, "zh")]
    [InlineData("overseas", "zh", "zh")]
    public void TheLanguageFollowsTheChannelUntilOneIsSaved(string channel, string saved, string language)
    {
        if (saved != null)
            PlayerPrefs.SetString("lang", saved);
        Open("Home", null);
        // Channel and isTest are set after Open and before the first read of language.
        Constant.instance.isTest = false;
        Constant.instance.sChannel = channel;
        Assert.Equal(language, LocalizationManager.GetInstance.language);
        Assert.Equal(language == "en" ? "More Games" : "更多游戏", LocalizationManager.GetInstance.GetValue("more"));
        Assert.Null(LocalizationManager.GetInstance.GetValue("missing"));
    }

    [Theory]
    [InlineData("zh", "en")]
    [InlineData("en", "zh")]
    [InlineData("fr", "zh")]
    public void ChangeLangSwitchesBetweenZhAndEn(string saved, string after)
    {
        // Only a saved "zh" switches to "en"; both "en" and the unrecognised "fr" end at "zh".
        PlayerPrefs.SetString("lang", saved);
        Open("Home", () => Add<ButtonMgr>("Lang"));
        Obj("Lang").GetComponent<ButtonMgr>().changeLang();
        Assert.Equal(after, LocalizationManager.GetInstance.language);
    }
}
