/*
 * Checks that each decoration button cycles its garden image through its sprites, and that the
 * picks are saved and restored when the scene loads again. Build registers one empty
 * GardenDecorationLevel and two ChangeDecoration buttons: a bench with three sprites and a pond
 * with two, each pointing at its garden Image. The saved GD1 string holds one index per button, in
 * button order. For example, "1,0," means bench[1] and pond[0].
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class DecoratingTests : Play
{
    private const string Buttons = "Canvas/GardenDecoration/AnimationHolder/Body/ChangeButtons";
    private readonly Sprite[] bench = { new Sprite(), new Sprite(), new Sprite() }, pond = { new Sprite(), new Sprite() };

    private void Build()
    {
        GameManager.instance.gardenDecorationLevels = new[] { new GardenDecorationLevel { indexesOfSprites = new List<int>() } };
        Obj(Buttons).tag = "ChangeButtons";
        ChangeDecoration first = Add<ChangeDecoration>(Buttons + "/Bench");
        first.images = bench;
        first.image = Add<Image>("Canvas/GardenDecoration/AnimationHolder/Body/Garden/Bench");
        ChangeDecoration second = Add<ChangeDecoration>(Buttons + "/Pond");
        second.images = pond;
        second.image = Add<Image>("Canvas/GardenDecoration/AnimationHolder/Body/Garden/Pond");
    }

    private ChangeDecoration Decoration(string name) { return Obj(Buttons + "/" + name).GetComponent<ChangeDecoration>(); }

    [Fact]
    public void DecoratingTheGarden()
    {
        Enter(LevelType.GardenDecoration, 1, "GardenDecoration1", Build);
        // No sprite is set until the first ChangeImage.
        Assert.Null(Decoration("Bench").image.sprite);

        Decoration("Bench").ChangeImage();
        Assert.Same(bench[0], Decoration("Bench").image.sprite);
        Decoration("Bench").ChangeImage();
        Assert.Same(bench[1], Decoration("Bench").image.sprite);
        Decoration("Pond").ChangeImage();
        Assert.Same(pond[0], Decoration("Pond").image.sprite);
        Assert.Equal("1,0,", PlayerPrefs.GetString("GD1"));

        // Reloading the scene restores the saved picks. Cycling then continues and wraps from
        // bench[2] back to bench[0].
        SceneManager.LoadScene("GardenDecoration1");
        Host.Frame();
        Assert.Same(bench[1], Decoration("Bench").image.sprite);
        Assert.Same(pond[0], Decoration("Pond").image.sprite);
        Decoration("Bench").ChangeImage();
        Assert.Same(bench[2], Decoration("Bench").image.sprite);
        Decoration("Bench").ChangeImage();
        Assert.Same(bench[0], Decoration("Bench").image.sprite);
    }
}
