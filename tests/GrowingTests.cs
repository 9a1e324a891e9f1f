/*
 * Plays the gardening level, where each lot is worked with tools in a set order until it is
 * harvested. Level builds one GardeningFlowersLevel asking for one rose, then one carrot. It also
 * adds the five tools, two seed packets, a seed toggle, the goal, the timer, the tutorial and
 * three inactive lots. Use drags a tool onto a lot and waits 1.1 s. Grow keeps applying the tool
 * the lot's expectedToolType asks for until the reaping hook is used or ten steps pass. The
 * current typeOfPlants decides which seed packet Use drags.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GrowingTests : Play
{
    private const string Body = "Canvas/GardeningFlowers/AnimationHolder/Body";
    private readonly Sprite rose = new Sprite { name = "rose" }, carrot = new Sprite { name = "carrot" };

    private void Level(int seconds)
    {
        Enter(LevelType.GardeningFlowers, 1, "GardeningFlowers", () =>
        {
            // One time entry in seconds; 100 is expected to read "1 : 39" just after the level
            // starts.
            GameManager.instance.gardeningFlowersTimes = new[] { seconds };
            GameManager.instance.gardeningFlowersLevels = new[]
            {
                new GardeningFlowersLevel
                {
                    // One of each plant is needed, each with a growth time of 1.
                    timesToGrowFlowers = new[] { 1 }, timesToGrowVegetables = new[] { 1 },
                    flowersToGrow = new List<Sprite> { rose }, vegetablesToGrow = new List<Sprite> { carrot }
                }
            };
            Obj("Canvas/DragLimit");
            Obj(Body + "/Tools").tag = "Tools";
            foreach (ToolType type in new[] { ToolType.Showel, ToolType.Rake, ToolType.Water, ToolType.Fertilizer, ToolType.ReapingHook })
                Tool(Body + "/Tools/" + type, type);
            Seed("SeedsFlowers", rose);
            Seed("SeedsVegetables", carrot);
            Add<Animator>(Body + "/Tools/SeedButton");
            Add<SeedButtonToggle>(Body + "/Tools/SeedButton");
            Obj(Body + "/Goal").tag = "GardeningGoal";
            Add<Image>(Body + "/Goal/1/Image");
            Add<Text>(Body + "/Goal/1/Count");
            Obj(Body + "/Timer").tag = "Timer";
            Add<Text>(Body + "/Timer/Text");
            Add<Animator>(Body + "/Tutorial");
            Add<TutorialScript>(Body + "/Tutorial").animationTriggersGardeningFlowers = new[] { "shovel" };
            Add<Animator>(Body + "/CharacterHolder/AnimationHolder");
            // All three lots start inactive; the level is expected to activate only the first two.
            for (int i = 0; i < 3; i++)
                Lot(Body + "/Lots/" + i);
            PopUp("Canvas/PopUps/PopUpTimeUp");
            PopUp("Canvas/PopUps/PopUpLevelCompleteGardenDecoration");
            MessagePopUp();
        });
    }

    private void Tool(string path, ToolType type)
    {
        Add<ToolDrag>(path).toolType = type;
        Add<CanvasGroup>(path);
    }

    private void Seed(string panel, Sprite plant)
    {
        Tool(Body + "/Tools/" + panel + "/Seed", ToolType.Seeds);
        // The grown sprite's name is built from the plant's name, while the packet image carries
        // the plant sprite itself.
        Add<Seed>(Body + "/Tools/" + panel + "/Seed").GrownPlantSprite = new Sprite { name = "grown " + plant.name };
        Add<Image>(Body + "/Tools/" + panel + "/Seed/Packet").sprite = plant;
    }

    private void Lot(string path)
    {
        ChangeLotImage lot = Add<ChangeLotImage>(path);
        // The wrong-tool test expects lotImages[1] on the lot after the shovel.
        lot.lotImages = new[] { new Sprite(), new Sprite(), new Sprite(), new Sprite() };
        lot.plantGrowthImagesFlowers = new[] { new Sprite(), new Sprite() };
        lot.plantGrowthImagesVegetables = new[] { new Sprite() };
        lot.waterFertilizer = new[] { new Sprite(), new Sprite() };
        lot.showelRake = new[] { new Sprite(), new Sprite(), new Sprite() };
        Add<Image>(path);
        Add<LotDrop>(path);
        Add<Image>(path + "/Plant");
        Add<Image>(path + "/ShowelRake");
        Add<Image>(path + "/SeedWaterFertilizer");
        Add<Animator>(path + "/Animation");
        Obj(path).SetActive(false);
    }

    private ChangeLotImage Lot(int i) { return Obj(Body + "/Lots/" + i).GetComponent<ChangeLotImage>(); }
    private string Goal { get { return Obj(Body + "/Goal/1/Count").GetComponent<Text>().text; } }

    private void Use(ToolType type, ChangeLotImage lot)
    {
        GameObject tool = type != ToolType.Seeds ? Obj(Body + "/Tools/" + type)
            : Obj(Body + "/Tools/" + (GameManager.instance.typeOfPlants == TypeOfPlants.Flowers ? "SeedsFlowers" : "SeedsVegetables") + "/Seed");
        Host.BeginDrag(tool);
        Host.Drop(lot.gameObject);
        Host.Run(1.1f);
        Host.EndDrag(tool);
    }

    private List<ToolType> Grow(ChangeLotImage lot)
    {
        List<ToolType> used = new List<ToolType>();
        // The ten-step cap ends the loop if the reaping hook never comes up. Here the flower lot
        // stops after seven steps and the vegetable lot after six.
        while (used.Count < 10 && (used.Count == 0 || used[used.Count - 1] != ToolType.ReapingHook))
        {
            used.Add(lot.expectedToolType);
            // The seed packets sit in a panel that the seed button toggles, so the button is
            // clicked before seeds are used.
            if (lot.expectedToolType == ToolType.Seeds)
                Host.Click(Obj(Body + "/Tools/SeedButton"));
            Use(lot.expectedToolType, lot);
        }
        return used;
    }

    [Fact]
    public void GrowingFlowersAndVegetables()
    {
        Level(100);
        Assert.True(Lot(0).gameObject.activeSelf && Lot(1).gameObject.activeSelf);
        Assert.False(Lot(2).gameObject.activeSelf);
        Assert.Equal("x1", Goal);
        Assert.Same(rose, Obj(Body + "/Goal/1/Image").GetComponent<Image>().sprite);
        Assert.Equal("1 : 39", Obj(Body + "/Timer/Text").GetComponent<Text>().text);
        Assert.Equal(new[] { "shovel" }, Obj(Body + "/Tutorial").GetComponent<Animator>().triggers);

        // The seed button opens and closes the flower seed panel in turn.
        Host.Click(Obj(Body + "/Tools/SeedButton"));
        Assert.True(Obj(Body + "/Tools/SeedsFlowers").activeSelf);
        Host.Click(Obj(Body + "/Tools/SeedButton"));
        Assert.False(Obj(Body + "/Tools/SeedsFlowers").activeSelf);

        List<ToolType> used = Grow(Lot(0));
        // The flower sequence starts with shovel and rake, has seeds fourth and ends with the
        // reaping hook.
        Assert.Equal(new[] { ToolType.Showel, ToolType.Rake }, used.GetRange(0, 2));
        Assert.Equal(ToolType.Seeds, used[3]);
        Assert.Equal(ToolType.ReapingHook, used[used.Count - 1]);
        Assert.Equal(7, used.Count);
        // Harvesting the rose passes the tutorial and fires the Basket trigger. It shows GOOD
        // JOB!, switches to vegetables with the carrot goal and resets the lot to expect the
        // shovel.
        Assert.True(GlobalVariables.GFTutorialPassed);
        Assert.Contains("Basket", Obj(Body + "/CharacterHolder/AnimationHolder").GetComponent<Animator>().triggers);
        Assert.Equal("GOOD JOB!", MessageText("Title"));
        Assert.Equal(TypeOfPlants.Vegetables, GameManager.instance.typeOfPlants);
        Assert.Same(carrot, Obj(Body + "/Goal/1/Image").GetComponent<Image>().sprite);
        Assert.Equal(ToolType.Showel, Lot(0).expectedToolType);

        // Meeting the carrot goal completes the level and records it in Finished.
        Assert.Equal(6, Grow(Lot(1)).Count);
        Assert.Equal("x0", Goal);
        Assert.True(Obj("Canvas/PopUps/PopUpLevelCompleteGardenDecoration").activeSelf);
        Assert.Equal("1,", PlayerPrefs.GetString("Finished"));
    }

    [Fact]
    public void AWrongToolIsIgnored()
    {
        Level(100);
        Sprite soil = Lot(0).GetComponent<Image>().sprite;
        // A rake before the shovel changes neither the expected tool nor the lot sprite; the
        // shovel then advances to the rake and lotImages[1].
        Use(ToolType.Rake, Lot(0));
        Assert.Equal(ToolType.Showel, Lot(0).expectedToolType);
        Assert.Same(soil, Lot(0).GetComponent<Image>().sprite);
        Use(ToolType.Showel, Lot(0));
        Assert.Equal(ToolType.Rake, Lot(0).expectedToolType);
        Assert.Same(Lot(0).lotImages[1], Lot(0).GetComponent<Image>().sprite);
    }

    [Fact]
    public void TimeRunningOutShowsPopUpTimeUp()
    {
        Level(2);
        // After 0.5 s the level restarts, and the two-second timer reads "0 : 01" again. It shows
        // "0 : 00" at 2.3 s with no pop-up yet, then times out within another 0.9 s.
        Host.Run(0.5f);
        GameManager.instance.RestartLevel();
        Assert.Equal("0 : 01", Obj(Body + "/Timer/Text").GetComponent<Text>().text);
        Host.Run(2.3f);
        Assert.False(Obj("Canvas/PopUps/PopUpTimeUp").activeSelf);
        Assert.Equal("0 : 00", Obj(Body + "/Timer/Text").GetComponent<Text>().text);
        Host.Run(0.9f);
        Assert.True(Obj("Canvas/PopUps/PopUpTimeUp").activeSelf);
        Assert.True(Obj(Body + "/CharacterHolder/AnimationHolder").GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("CharacterMadDeparting"));
    }
}
