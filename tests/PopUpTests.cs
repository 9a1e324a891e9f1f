/*
 * Checks MenuManager, Menu and AnimEvents in the Map scene that Build lays out: a hidden time-up
 * pop-up, the message pop-up with a preset title, and a Sparkle object. PopUpsAndMenus takes the
 * time-up pop-up through show, close and reset, then the message pop-up through both Show calls
 * and Menu.DisableObject. The second test checks that AnimEvents.SelfDestroy only takes effect
 * once a frame has run.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PopUpTests : Play
{
    private void Build()
    {
        Add<MenuManager>("Canvas");
        PopUp("Canvas/PopUps/PopUpTimeUp");
        MessagePopUp();
        // The preset title lets the test tell that ShowPopUpMessageCustomMessageText leaves the
        // title as it was, while ShowPopUpMessage replaces it.
        Obj("Canvas/PopUps/PopUpMessage/AnimationHolder/Body/Title").GetComponent<Text>().text = "old title";
        Add<AnimEvents>("Canvas/Sparkle");
    }

    private MenuManager Menus { get { return Obj("Canvas").GetComponent<MenuManager>(); } }

    [Fact]
    public void PopUpsAndMenus()
    {
        Open("Map", Build);
        // The source gets a clip so that showing a pop-up can actually play; a source without a
        // clip never plays, as SoundTests shows.
        SoundManager.Instance.popUp = Add<AudioSource>("SoundManager/PopUp");
        SoundManager.Instance.popUp.clip = new AudioClip();
        GameObject timeUp = Obj("Canvas/PopUps/PopUpTimeUp");
        // A nonzero offset is set first so the assertion below proves that ShowPopUpMenu puts
        // offsetMax.x back to 0.
        timeUp.GetComponent<RectTransform>().offsetMax = new Vector2(5, 5);
        Menus.ShowPopUpMenu(timeUp);
        Assert.True(timeUp.activeSelf);
        Assert.True(timeUp.GetComponent<Menu>().IsOpen);
        Assert.Equal(0f, timeUp.GetComponent<RectTransform>().offsetMax.x);
        Assert.True(SoundManager.Instance.popUp.isPlaying);

        // IsOpen is cleared before ResetObject, and the test expects ResetObject to deactivate the
        // closed pop-up.
        timeUp.GetComponent<Menu>().IsOpen = false;
        timeUp.GetComponent<Menu>().ResetObject();
        Assert.False(timeUp.activeSelf);

        Menus.ShowPopUpMessageCustomMessageText("Level successfully unlocked!");
        Assert.Equal("old title", MessageText("Title"));
        Menus.ShowPopUpMessage("GOOD JOB!", "Now grow vegetables");
        Assert.Equal("GOOD JOB!", MessageText("Title"));
        Assert.Equal("Now grow vegetables", MessageText("Message"));
        Assert.True(Obj("Canvas/PopUps/PopUpMessage").GetComponent<Menu>().IsOpen);

        Obj("Canvas/PopUps/PopUpMessage").GetComponent<Menu>().DisableObject("Sparkle");
        Assert.False(Obj("Canvas/Sparkle").activeSelf);
        // No object is named "Nothing"; the test fails if this call throws.
        Obj("Canvas/PopUps/PopUpMessage").GetComponent<Menu>().DisableObject("Nothing");
    }

    [Fact]
    public void AnAnimationEventDestroysItsObjectAtTheEndOfTheFrame()
    {
        Open("Map", Build);
        GameObject sparkle = Obj("Canvas/Sparkle");
        sparkle.GetComponent<AnimEvents>().SelfDestroy();
        // Unity's == treats a destroyed object as null, so this proves the object still exists
        // until the frame ends.
        Assert.True(sparkle != null);
        Host.Frame();
        Assert.True(sparkle == null);
        Assert.Null(Obj("Canvas").transform.Find("Sparkle"));
    }
}
