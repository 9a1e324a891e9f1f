/*
 * Tests the Constant singleton and the buttons that read it. Each test opens a scene with Open and
 * builds the objects it needs inside the setup callback. It then drives Constant directly or
 * through button components and checks which objects are active, the two event counters and lines
 * in the log. With isTest true the getters are expected to return fixed defaults and the pay and
 * video calls to raise their events. Outside test mode the inspector fields are returned and calls
 * are written to the log.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class BridgeTests : Play
{
    /// <summary>
    /// Counts of orderEvent and rewardEvent invocations since Count ran. xUnit creates a new class
    /// instance per test, so both start at zero.
    /// </summary>
    private int orders, rewards;

    private void Count()
    {
        // Listeners are added only when Count is called after Open, so events raised during scene
        // setup are not counted.
        Constant.instance.orderEvent.AddListener(() => orders++);
        Constant.instance.rewardEvent.AddListener(() => rewards++);
    }

    [Theory]
    [InlineData(null, 18, "EXIT,LANG")]
    [InlineData("vivo", 8, "REWARD,YINSI,KEFU,EXIT,AGE,LANG")]
    [InlineData("vivo", 18, "REWARD,YINSI,KEFU,EXIT,AGE,LANG")]
    [InlineData("lanbetec", 18, "REWARD,MOREGAME,YINSI,KEFU,EXIT,LANG")]
    [InlineData("overseas", 8, "REWARD,EXIT")]
    public void ChannelButtons(string channel, int age, string shown)
    {
        Open("Home", () =>
        {
            // A null channel row runs in test mode, where only EXIT and LANG are expected to stay
            // visible.
            Constant.instance.isTest = channel == null;
            Constant.instance.sChannel = channel;
            Constant.instance.nAge = age;
            // Adds one ButtonMgr per BTN value, placed under Canvas by its enum name and given
            // that same value, so the visibility check below covers every button.
            foreach (ButtonMgr.BTN button in System.Enum.GetValues(typeof(ButtonMgr.BTN)))
                Add<ButtonMgr>("Canvas/" + button).name = button;
            Add<Image>("Canvas/AGE/img");
            Obj("Canvas/AGE/Text");
        });
        // Joins the enum names of the buttons left active, in declaration order. For example, test
        // mode must yield exactly "EXIT,LANG".
        string visible = string.Join(",", System.Enum.GetNames(typeof(ButtonMgr.BTN)).Where(b => Obj("Canvas/" + b).activeSelf));
        Assert.Equal(shown, visible);
        // The AGE image and text checks apply only to the rows whose channel is the first non-null
        // one in the data.
        if (channel != "vivo")
            return;
        Assert.Equal(age < 18, Obj("Canvas/AGE/img").activeSelf);
        Assert.Equal(age >= 18, Obj("Canvas/AGE/Text").activeSelf);
        // Under 18 the image is expected to carry an override sprite named "8". At 18 or above
        // there is no override sprite, and the null-conditional gives null.
        Assert.Equal(age < 18 ? "8" : null, Obj("Canvas/AGE/img").GetComponent<Image>().overrideSprite?.name);
    }

    [Fact]
    public void TestModeAnswersAtOnceAndAsksNothing()
    {
        Open("Home", () => Add<RewardNode>("Node"));
        Count();
        Constant c = Constant.instance;
        // Test-mode defaults: status 0, the ad, reward and order flags false, channel "none" and
        // age 18.
        Assert.Equal((0, false, false, false, "none", 18), (c.getStatus(), c.getAdProj(), c.getReward(), c.getOrder(), c.getChannel(), c.getAge()));
        // Two calls on Constant and two on RewardNode are expected to add up to two orders and two
        // rewards.
        c.pay(1);
        c.openVideo(1);
        Obj("Node").GetComponent<RewardNode>().RewardSuccess();
        Obj("Node").GetComponent<RewardNode>().buySuccess();
        Assert.Equal((2, 2), (orders, rewards));

        c.changeState(4);
        c.moreGame();
        c.clickYS();
        c.showTip("tip");
        c.openNativeIcon(1);
        c.closeNativeIcon();
        // changeState must not reach the log in test mode; the other calls here are only required
        // not to throw.
        Assert.DoesNotContain("changeState", log.ToString());
        Assert.False(Host.HasQuit);
        // A value saved before exit must still be readable after the quit and Host.Restart.
        PlayerPrefs.SetString("kept", "yes");
        c.exit();
        Assert.True(Host.HasQuit);
        Host.Restart();
        Assert.Equal("yes", PlayerPrefs.GetString("kept"));
    }

    [Fact]
    public void OutOfTestModeTheInspectorValuesAnswerOffAndroid()
    {
        Open("Home", () =>
        {
            Add<RewardNode>("Node");
            Add<lanbetec>("Canvas/Lanbetec");
            Add<ButtonMgr>("Canvas/Exit");
            Add<OpenLink>("Canvas/Link").appLink = "https://example.org/privacy";
        });
        Count();
        Constant c = Constant.instance;
        // Test mode is switched off after setup, so the getters must return the fields set below.
        c.isTest = false;
        c.nStatus = 3;
        c.bOrder = true;
        c.sChannel = "vivo";
        c.nAge = 12;
        Assert.Equal((3, true, true, true, "vivo", 12), (c.getStatus(), c.getAdProj(), c.getReward(), c.getOrder(), c.getChannel(), c.getAge()));
        c.pay(1);
        c.openVideo(1);
        // Out of test mode, pay and openVideo between them raise one order and one reward.
        Assert.Equal((1, 1), (orders, rewards));

        c.changeState(5);
        Obj("Canvas/Lanbetec").GetComponent<lanbetec>().More();
        Obj("Canvas/Lanbetec").GetComponent<lanbetec>().Privacy();
        Obj("Canvas/Lanbetec").GetComponent<lanbetec>().Close();
        Obj("Canvas/Exit").GetComponent<ButtonMgr>().more();
        Obj("Canvas/Exit").GetComponent<ButtonMgr>().clickYS();
        Obj("Canvas/Exit").GetComponent<ButtonMgr>().exit();
        Host.Click(Obj("Canvas/Link"));
        string[] lines = log.ToString().Split('\n').Select(l => l.Trim()).ToArray();
        Assert.Contains("changeState5", lines);
        // Filters the log down to the four call names and checks their exact order across the
        // lanbetec, ButtonMgr and link actions, so any extra or missing call fails.
        Assert.Equal(new[] { "jumpGame", "moreGame", "clickYS", "clickYS", "exit", "exit", "moreGame", "clickYS", "exit" }, lines.Where(l => l == "jumpGame" || l == "moreGame" || l == "clickYS" || l == "exit"));
        Assert.Contains("OpenURL https://example.org/privacy", lines);
        // Logging exit outside test mode is expected not to quit.
        Assert.False(Host.HasQuit);

        // After a scene change and one frame, RewardSuccess on Node must still reach the listener
        // Count added, taking rewards from one to two.
        SceneManager.LoadScene("Map");
        Host.Frame();
        Obj("Node").GetComponent<RewardNode>().RewardSuccess();
        Assert.Equal(2, rewards);
    }
}
