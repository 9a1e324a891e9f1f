/*
 * Follows a garden screenshot from capture to the save dialog. The UI is hidden while the picture
 * is taken, and the file is written under the persistent data path. The dialog's answer then
 * either moves the file into the album or deletes it. The working directory is a temporary album
 * folder, so the saved copy can be checked there.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PictureTests : Play
{
    [Fact]
    public void SavingAPictureOfTheGarden()
    {
        string album = Path.Combine(Path.GetTempPath(), "game-tests", "album");
        Directory.CreateDirectory(album);
        Directory.SetCurrentDirectory(album);
        Enter(LevelType.GardenDecoration, 1, "GardenDecoration1", () =>
        {
            GameManager.instance.gardenDecorationLevels = new[] { new GardenDecorationLevel { indexesOfSprites = new System.Collections.Generic.List<int>() } };
            Obj("Canvas/GardenDecoration/AnimationHolder/Body/UI/ChangeButtons").tag = "ChangeButtons";
            Add<ScreenShot>("Canvas/GardenDecoration/AnimationHolder/Body/Camera").directory = "Garden";
            Add<DialogSavePictureManager>("DialogSavePictureManager");
            Add<Text>("DialogSavePictureManager/Dialog/Message");
            Add<RawImage>("DialogSavePictureManager/Dialog/Picture");
            Obj("DialogSavePictureManager/Dialog").SetActive(false);
            Add<DialogBackPressResult>("DialogSavePictureManager/Dialog/Yes");
        });
        string pictures = Path.Combine(Application.persistentDataPath, "Garden");
        // Pictures left in the album's Garden folder by an earlier run are removed so the final
        // emptiness check holds.
        foreach (string old in Directory.GetFiles(Path.Combine(album, "Garden")))
            File.Delete(old);
        ScreenShot screenShot = Obj("Canvas/GardenDecoration/AnimationHolder/Body/Camera").GetComponent<ScreenShot>();
        DialogBackPressResult answer = Obj("DialogSavePictureManager/Dialog/Yes").GetComponent<DialogBackPressResult>();

        screenShot.ScreenShotStart();
        // Waits up to 20 frames for the capture to hide the UI.
        for (int i = 0; i < 20 && Obj("Canvas/GardenDecoration/AnimationHolder/Body/UI").activeSelf; i++)
            Host.Frame();
        Assert.False(Obj("Canvas/GardenDecoration/AnimationHolder/Body/UI").activeSelf);
        // About a second later the UI is back, and the dialog shows the picture at full screen
        // size.
        Host.Run(1f);
        Assert.True(Obj("Canvas/GardenDecoration/AnimationHolder/Body/UI").activeSelf);
        Assert.True(Obj("DialogSavePictureManager/Dialog").activeSelf);
        Assert.Equal("Save picture to gallery", Obj("DialogSavePictureManager/Dialog/Message").GetComponent<Text>().text);
        Texture2D picture = (Texture2D)Obj("DialogSavePictureManager/Dialog/Picture").GetComponent<RawImage>().texture;
        Assert.Equal((Screen.width, Screen.height), (picture.width, picture.height));
        string file = Path.Combine(pictures, screenShot.fileName);
        byte[] png = File.ReadAllBytes(file);
        // The file's first eight bytes and bytes 16 to 23 must match fixed values.
        Assert.Equal(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, png[..8]);
        Assert.Equal(new byte[] { 0, 0, 7, 128, 0, 0, 4, 56 }, png[16..24]);

        // Answering yes moves the file: it leaves the persistent folder and an identical copy
        // appears in the album.
        answer.SetResult(true);
        Assert.False(File.Exists(file));
        Assert.Equal(png, File.ReadAllBytes(Path.Combine(album, "Garden", screenShot.fileName)));
        Assert.False(Obj("DialogSavePictureManager/Dialog").activeSelf);

        File.Delete(Path.Combine(album, "Garden", screenShot.fileName));
        screenShot.ScreenShotStart();
        Host.Run(1.2f);
        file = Path.Combine(pictures, screenShot.fileName);
        Assert.True(File.Exists(file));
        // Answering no deletes the new picture without copying it to the album.
        answer.SetResult(false);
        Assert.False(File.Exists(file));
        Assert.Empty(Directory.GetFiles(Path.Combine(album, "Garden")));
        // SetState only opens or closes the dialog.
        answer.SetState(true);
        Assert.True(Obj("DialogSavePictureManager/Dialog").activeSelf);
        answer.SetState(false);
        Assert.False(Obj("DialogSavePictureManager/Dialog").activeSelf);
    }
}
