/*
 * Drives the garden-cleaning level through drags, drops and pointer passes. Level builds the scene
 * inside Enter: one CleaningGardenLevel, six tools (only those listed as active start visible),
 * the hint text, the tutorial, the bin, a restart button and eight removable items made by Trash.
 * Each test picks up a tool with Host.BeginDrag and passes it over items with Pass. It then checks
 * fading, hiding, the handover to the next tool, the hint text and level completion. The level's
 * number fields decide when a tool is finished: the first test has two leaves in the scene, but
 * numberOfLeaves 1 ends the rake after one.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CleaningTests : Play
{
    private const string Body = "Canvas/CleaningGardenView/AnimationHolder/Body";
    /// <summary>
    /// Screen points used as drag targets. A drag to Below moves the tool, while a later drag to
    /// Above is expected to leave it where Below put it.
    /// </summary>
    private static readonly Vector3 Below = new Vector3(960, 540, 0), Above = new Vector3(960, 1000, 0);

    private void Level(CleaningGardenLevel level, params ToolType[] active)
    {
        Enter(LevelType.CleaningGarden, 1, "CleaningGarden1", () =>
        {
            // Seven hint texts, read back through Instruction to tell which step is current. For
            // example, "Dust" replaces "Rake" once the rake is done.
            level.instructions = new List<string> { "Rake", "Sweep", "Clip", "Spray", "Wipe", "Dust", "Bin" };
            GameManager.instance.cleaningGardenLevels = new[] { level };
            // The drag limit sits at world y 3; the Below and Above checks depend on it.
            Obj("Canvas/DragLimit").transform.position = new Vector3(0, 3, 0);
            Obj(Body + "/Tools").tag = "Tools";
            foreach (ToolType type in new[] { ToolType.Rake, ToolType.Broom, ToolType.Clippers, ToolType.CleaningLiquid, ToolType.Sponge, ToolType.Duster })
            {
                Add<ToolDrag>(Body + "/Tools/" + type).toolType = type;
                Add<CanvasGroup>(Body + "/Tools/" + type);
                Add<Animator>(Body + "/Tools/" + type);
                // Only tools passed as active start visible; the rest are expected to appear as
                // earlier tools finish.
                Obj(Body + "/Tools/" + type).SetActive(System.Array.IndexOf(active, type) >= 0);
            }
            Add<Text>(Body + "/HintCloud/Text");
            Add<Animator>(Body + "/Tutorial");
            // The first test expects only the "rake" trigger to fire when the level starts.
            Add<TutorialScript>(Body + "/Tutorial").animationTriggersCleaningGarden = new[] { "rake", "duster", "bin", "end" };
            Add<Animator>(Body + "/Sparkles");
            Obj(Body + "/Removable").tag = "Removable";
            Add<TrashBinDrop>(Body + "/Bin");
            Add<Animator>(Body + "/Bin");
            Add<Image>(Body + "/Bin/Trash");
            PopUp("Canvas/PopUps/PopUpLevelCompleteGardenDecoration");
            Add<Animator>("Canvas/Restart");
            Add<RestartButtonOnClick>("Canvas/Restart");
            Trash("Leaf1", TrashType.Rakeable);
            Trash("Leaf2", TrashType.Rakeable);
            Trash("Can1", TrashType.DraggableTrash);
            Trash("Web1", TrashType.Dustable);
            Trash("Branch1", TrashType.Clippable);
            Trash("Branch2", TrashType.Clippable);
            Trash("Stain1", TrashType.Dirt);
            // Foam starts hidden; the spray test expects it to appear once the stain is sprayed.
            Trash("Foam1", TrashType.Foam).SetActive(false);
        });
    }

    /// <summary>
    /// Creates one removable item with drag, cleaning, image, canvas group and animator, plus a
    /// hidden sibling with a HighLight suffix. The sibling is expected to light up when a matching
    /// tool is picked up. The sprite is named after the item so the bin test can tell which item
    /// landed in the bin.
    /// </summary>
    private GameObject Trash(string name, TrashType type)
    {
        string path = Body + "/Removable/" + name;
        Add<TrashDrag>(path).trashType = type;
        Add<TrashCleaning>(path);
        Add<Image>(path).sprite = new Sprite { name = name };
        Add<CanvasGroup>(path);
        Add<Animator>(path);
        Add<Image>(path + "HighLight");
        Obj(path + "HighLight").SetActive(false);
        return Obj(path);
    }

    private GameObject Tool(ToolType type) { return Obj(Body + "/Tools/" + type); }
    private GameObject Item(string name) { return Obj(Body + "/Removable/" + name); }
    private string Instruction { get { return Obj(Body + "/HintCloud/Text").GetComponent<Text>().text; } }

    /// <summary>
    /// Each pointer entry while a tool is dragged counts as one pass.
    /// </summary>
    private void Pass(GameObject item, int times)
    {
        for (int i = 0; i < times; i++)
            Host.PointerEnter(item);
    }

    [Fact]
    public void CleaningTheGarden()
    {
        // One leaf, one can and one web to clear, with only the rake visible at the start.
        Level(new CleaningGardenLevel { numberOfLeaves = 1, numberOfTrash = 1, numberOfWebs = 1 }, ToolType.Rake);
        Assert.Equal("Rake", Instruction);
        Assert.Equal(new[] { "rake" }, Obj(Body + "/Tutorial").GetComponent<Animator>().triggers);

        GameObject rake = Tool(ToolType.Rake);
        Host.BeginDrag(rake);
        Assert.True(Obj(Body + "/Removable/Leaf1HighLight").activeSelf);
        Assert.False(Obj(Body + "/Removable/Web1HighLight").activeSelf);
        // Dragging to Below is expected to put the tool at z 10.
        Host.Drag(rake, Below);
        Assert.Equal(10f, rake.transform.position.z);
        Vector3 moved = rake.transform.position;
        Host.Drag(rake, Above);
        Assert.Equal(moved, rake.transform.position);
        // Two passes fade the leaf to alpha 0.3 and the third hides it. Because numberOfLeaves is
        // 1, the rake then goes and the duster appears even though Leaf2 is still there.
        Pass(Item("Leaf1"), 2);
        Assert.Equal(0.3f, Item("Leaf1").GetComponent<Image>().color.a, 3);
        Pass(Item("Leaf1"), 1);
        Assert.False(Item("Leaf1").activeSelf);
        Assert.False(rake.activeSelf);
        Assert.True(Tool(ToolType.Duster).activeSelf);
        Assert.Equal("Dust", Instruction);

        // Loose trash is dragged by hand onto the bin. The bin image takes the item's sprite,
        // which Trash named after the item.
        Host.BeginDrag(Item("Can1"));
        Host.Drop(Obj(Body + "/Bin"));
        Host.EndDrag(Item("Can1"));
        Assert.False(Item("Can1").activeSelf);
        Assert.Equal("Can1", Obj(Body + "/Bin/Trash").GetComponent<Image>().sprite.name);
        Assert.Contains("trashDrop", Obj(Body + "/Bin").GetComponent<Animator>().triggers);

        // Clearing the last web finishes the level. Expected results: the pop-up, the sparkles,
        // "1," saved in Finished, the CGTut flag and level 5 unlocked.
        Host.BeginDrag(Tool(ToolType.Duster));
        Pass(Item("Web1"), 3);
        Assert.True(Obj("Canvas/PopUps/PopUpLevelCompleteGardenDecoration").activeSelf);
        Assert.Contains("SparkleLevelComplete", Obj(Body + "/Sparkles").GetComponent<Animator>().triggers);
        Assert.Equal("1,", PlayerPrefs.GetString("Finished"));
        Assert.Equal("true", PlayerPrefs.GetString("CGTut"));
        Assert.Contains(5, GlobalVariables.unlockedLevels);
    }

    [Fact]
    public void OnlyTheMatchingToolCleansATrashKind()
    {
        // The broom does not clean leaves: no highlight, and no fading after three passes.
        Level(new CleaningGardenLevel { numberOfLeaves = 1, numberOfBroomable = 1 }, ToolType.Broom, ToolType.Rake);
        Host.BeginDrag(Tool(ToolType.Broom));
        Assert.False(Obj(Body + "/Removable/Leaf1HighLight").activeSelf);
        Pass(Item("Leaf1"), 3);
        Assert.Equal(1f, Item("Leaf1").GetComponent<Image>().color.a);
        Assert.True(Item("Leaf1").activeSelf);
        Host.BeginDrag(Tool(ToolType.Rake));
        // A tool dropped nowhere returns to its start position, the origin here, and any highlight
        // goes off.
        Host.Drag(Tool(ToolType.Rake), Below);
        Host.EndDrag(Tool(ToolType.Rake));
        Assert.Equal(new Vector3(0, 0, 0), Tool(ToolType.Rake).transform.position);
        Assert.False(Obj(Body + "/Removable/Leaf1HighLight").activeSelf);
    }

    [Fact]
    public void ClippersClipOnceThenRestHalfASecond()
    {
        // After one clip the clippers ignore pointer entries for a while, so the immediate entry
        // on Branch2 fires nothing.
        Level(new CleaningGardenLevel { numberOfBranches = 2, numberOfWebs = 1 }, ToolType.Clippers);
        GameObject clippers = Tool(ToolType.Clippers);
        Host.BeginDrag(clippers);
        Assert.True(Obj(Body + "/Removable/Branch1HighLight").activeSelf);
        Host.PointerEnter(Item("Branch1"));
        Assert.Equal(new[] { "clip" }, clippers.GetComponent<Animator>().triggers);
        Assert.Equal(new[] { "clipped1" }, Item("Branch1").GetComponent<Animator>().triggers);
        Assert.False(Obj(Body + "/Removable/Branch1HighLight").activeSelf);
        Host.PointerEnter(Item("Branch2"));
        Assert.Empty(Item("Branch2").GetComponent<Animator>().triggers);
        // Branch1's animator is put in the clipped1 state before the two timed entries that finish
        // it.
        Item("Branch1").GetComponent<Animator>().Play("clipped1");
        // Two more clips, each 0.6 s apart, hide Branch1 after three clips in all. With
        // numberOfBranches 2 the clippers stay until Branch2 is clipped, and then the duster
        // appears.
        for (int i = 0; i < 2; i++)
        {
            Host.Run(0.6f);
            Host.PointerEnter(Item("Branch1"));
        }
        Assert.False(Item("Branch1").activeSelf);
        Assert.True(clippers.activeSelf);
        Host.Run(0.6f);
        Host.PointerEnter(Item("Branch2"));
        Assert.False(clippers.activeSelf);
        Assert.True(Tool(ToolType.Duster).activeSelf);
    }

    [Fact]
    public void TheSprayTurnsDirtIntoFoamForTheSponge()
    {
        Level(new CleaningGardenLevel { numberOfStains = 1, numberOfFoams = 1 }, ToolType.CleaningLiquid);
        GameObject spray = Tool(ToolType.CleaningLiquid);
        Host.BeginDrag(spray);
        Host.Drag(spray, Below);
        // Spraying the stain shows Foam1 at once and disables the spray's ToolDrag. After about a
        // second ToolDrag is enabled again, the spray is back at the origin, the stain and spray
        // are hidden, and the sponge is shown.
        Host.PointerEnter(Item("Stain1"));
        Assert.True(Item("Foam1").activeSelf);
        Assert.False(spray.GetComponent<ToolDrag>().enabled);
        Host.Run(1.1f);
        Assert.True(spray.GetComponent<ToolDrag>().enabled);
        Assert.Equal(new Vector3(0, 0, 0), spray.transform.position);
        Assert.False(Item("Stain1").activeSelf);
        Assert.False(spray.activeSelf);
        Assert.True(Tool(ToolType.Sponge).activeSelf);
        Host.EndDrag(spray);

        Host.BeginDrag(Tool(ToolType.Sponge));
        Pass(Item("Foam1"), 3);
        Assert.False(Item("Foam1").activeSelf);
    }

    [Fact]
    public void TheBinTakesOnlyLooseTrash()
    {
        Level(new CleaningGardenLevel { numberOfLeaves = 1, numberOfTrash = 1 }, ToolType.Rake);
        // The can starts away from the origin so its return position after the failed drag can be
        // told apart from the origin.
        Item("Can1").transform.position = new Vector3(1, 1, 0);
        // A rakeable leaf dropped on the bin is refused: it stays active and the bin gets no
        // sprite.
        Host.BeginDrag(Item("Leaf1"));
        Host.Drop(Obj(Body + "/Bin"));
        Assert.True(Item("Leaf1").activeSelf);
        Assert.Null(Obj(Body + "/Bin/Trash").GetComponent<Image>().sprite);

        Host.BeginDrag(Item("Can1"));
        Host.Drag(Item("Can1"), Below);
        // While dragged the can sits at z 10. Dropped nowhere, it goes back to where it started,
        // with raycast blocking restored and the can still active.
        Assert.Equal(new Vector3(0, 0, 10), Item("Can1").transform.position);
        Host.EndDrag(Item("Can1"));
        Assert.Equal(new Vector3(1, 1, 0), Item("Can1").transform.position);
        Assert.True(Item("Can1").GetComponent<CanvasGroup>().blocksRaycasts);
        Assert.True(Item("Can1").activeSelf);
    }

    [Fact]
    public void ARestartedLevelCountsFromItsOwnNumbersAgain()
    {
        // Two leaves are needed. Three passes on Leaf1 before the restart would leave one to go.
        Level(new CleaningGardenLevel { numberOfLeaves = 2 }, ToolType.Rake);
        Host.BeginDrag(Tool(ToolType.Rake));
        Pass(Item("Leaf1"), 3);
        Host.EndDrag(Tool(ToolType.Rake));
        Host.Click(Obj("Canvas/Restart"));
        Host.Frame();
        Host.Frame();
        Assert.True(Item("Leaf1").activeSelf);
        Assert.Equal("Rake", Instruction);
        // After the restart the count starts again from numberOfLeaves 2, so Leaf2 alone leaves
        // the rake in place and Leaf1 is needed too.
        Host.BeginDrag(Tool(ToolType.Rake));
        Pass(Item("Leaf2"), 3);
        Assert.True(Tool(ToolType.Rake).activeSelf);
        Pass(Item("Leaf1"), 3);
        Assert.False(Tool(ToolType.Rake).activeSelf);
    }
}
