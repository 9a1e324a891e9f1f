/*
 * Moves one garden plot through its steps: shovel, rake, a water or fertilizer prompt, seed, then
 * growth stages that each need water or fertilizer, and finally harvest with the reaping hook.
 * expectedToolType holds the tool the plot accepts next, and ChangeImage advances the plot one
 * step. Child 0 shows the plant, child 1 the shovel/rake hint, and child 2 the
 * seed/water/fertilizer hint.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChangeLotImage : MonoBehaviour
{

    public Sprite[] lotImages;
    public Sprite[] plantGrowthImagesFlowers;
    public Sprite[] plantGrowthImagesVegetables;
    public Sprite[] waterFertilizer;
    public Sprite[] showelRake;
    public Sprite fullGrownPlantSeedSprite;
    public Sprite fullGrownPlantSprite;

    public ToolType expectedToolType = ToolType.Showel;

    /// <summary>
    /// Step reached in preparation; the seed prompt appears when it moves from 3 to 4, and from 4
    /// on each call grows the plant.
    /// </summary>
    private int index = 0;
    private int plantGrowthIndex = 0;
    private int waterFertilize = -1; //0-water 1-fertilize

    /// <summary>
    /// Returns the plot to its first soil sprite, hides the plant and hints, and expects the shovel
    /// again.
    /// </summary>
    public void ResetLot()
    {
        this.gameObject.GetComponent<Image>().sprite = lotImages[0];
        RemoveSeedWaterFertilizer();
        this.transform.GetChild(0).gameObject.SetActive(false);

        index = 0;
        plantGrowthIndex = 0;
        expectedToolType = ToolType.Showel;
        ShowShowel();
    }

    public void ChangeImage()
    {
        // Example with four lot sprites: call 1 shows sprite 1 and the rake hint; call 2 shows
        // sprite 2, swaps to a water or fertilizer hint and jumps index to 3; call 3 asks for
        // seeds; later calls grow the plant.
        if (index < lotImages.Length - 1)
        { 
            this.gameObject.GetComponent<Image>().sprite = lotImages[index += 1];
            RemoveShowelRake();
            ShowRake();
            if (index == 2)
            {
                RemoveShowelRake();
                WaterOrFertilizeChange();
                index++;
            }
        } else if (index == 3)
        {
            index++;
            ShowSeed();
            // In the tutorial, the seed hint animation plays only while the SeedsFlowers tool is
            // still hidden.
            if(!GlobalVariables.GFTutorialPassed && !GameObject.Find("Canvas").transform.Find("GardeningFlowers/AnimationHolder/Body/Tools/SeedsFlowers").gameObject.activeSelf) {
                GameObject.Find("Canvas").transform.Find("GardeningFlowers/AnimationHolder/Body/Tutorial").GetComponent<TutorialScript>().PlayAnimation("seed");
            }
            expectedToolType = ToolType.Seeds;
        } else if (index == 4)
        {
            GrowPlant();
        }
    }

    public void GrowPlant()
    {
        // Compares the underlying integer values, so typeOfPlants chooses between the flower and
        // vegetable stage sprites.
        if((int)GameManager.instance.typeOfPlants == (int)FlowerType.Flower)
        {
            // Example with three stages: calls show stages 0, 1 and 2, each with a new water or
            // fertilizer prompt, and the fourth call shows the full-grown sprite and waits for the
            // reaping hook.
            if (plantGrowthIndex < plantGrowthImagesFlowers.Length)
            {
                this.transform.GetChild(0).gameObject.SetActive(true);
                this.transform.GetChild(0).GetComponent<Image>().sprite = plantGrowthImagesFlowers[plantGrowthIndex++];
                
                WaterOrFertilizeChange();
            }
            else
            {
                this.transform.GetChild(0).GetComponent<Image>().sprite = fullGrownPlantSprite;
                expectedToolType = ToolType.ReapingHook;
                // The first full-grown flower marks the gardening tutorial passed; the vegetable
                // branch has no tutorial step.
                if (!GlobalVariables.GFTutorialPassed)
                {
                    GameObject.Find("Canvas").transform.Find("GardeningFlowers/AnimationHolder/Body/Tutorial").GetComponent<TutorialScript>().PlayAnimation("reap");
                    GlobalVariables.GFTutorialPass();
                }

                RemoveSeedWaterFertilizer();
            }
        }
        else
        {
            if (plantGrowthIndex < plantGrowthImagesVegetables.Length)
            {
                this.transform.GetChild(0).gameObject.SetActive(true);
                this.transform.GetChild(0).GetComponent<Image>().sprite = plantGrowthImagesVegetables[plantGrowthIndex++];

                WaterOrFertilizeChange();
            }
            else
            {
                this.transform.GetChild(0).GetComponent<Image>().sprite = fullGrownPlantSprite;
                expectedToolType = ToolType.ReapingHook;

                RemoveSeedWaterFertilizer();
            }
        }
    }

    public void WaterOrFertilizeChange()
    {
        this.transform.GetChild(2).gameObject.SetActive(true);

        // The integer overload excludes the upper bound, so the result is 0 or 1, and
        // waterFertilizer needs at least two sprites.
        waterFertilize = Random.Range(0, 2);
        if (waterFertilize == 0)
        {
            expectedToolType = ToolType.Water;
        }
        else
        {
            expectedToolType = ToolType.Fertilizer;
        }

        this.transform.GetChild(2).GetComponent<Image>().sprite = waterFertilizer[waterFertilize];

        Color color = this.transform.GetChild(2).GetComponent<Image>().color;
        color.a = 0.8f;
        this.transform.GetChild(2).GetComponent<Image>().color = color;
    }

    public void ShowShowel()
    {
        this.transform.GetChild(1).gameObject.SetActive(true);
        this.transform.GetChild(1).GetComponent<Image>().sprite = showelRake[0];

        Color color = this.transform.GetChild(1).GetComponent<Image>().color;
        color.a = 0.8f;
        this.transform.GetChild(1).GetComponent<Image>().color = color;
    }

    public void ShowRake()
    {
        this.transform.GetChild(1).gameObject.SetActive(true);
        this.transform.GetChild(1).GetComponent<Image>().sprite = showelRake[1];

        Color color = this.transform.GetChild(1).GetComponent<Image>().color;
        color.a = 1f;
        this.transform.GetChild(1).GetComponent<Image>().color = color;
    }

    public void RemoveShowelRake()
    {
        this.transform.GetChild(1).gameObject.SetActive(false);
    }

    public void ShowSeed()
    {
        this.transform.GetChild(2).gameObject.SetActive(true);
        this.transform.GetChild(2).GetComponent<Image>().sprite = showelRake[2];

        Color color = this.transform.GetChild(2).GetComponent<Image>().color;
        color.a = 0.8f;
        this.transform.GetChild(2).GetComponent<Image>().color = color;
    }

    public void RemoveSeedWaterFertilizer()
    {
        this.transform.GetChild(2).gameObject.SetActive(false);
    }

    public void CollectPlantProduct()
    {
        // The character animator must exist at this path under the object named Canvas.
        GameManager.instance.RegisterFullGrowth(fullGrownPlantSeedSprite);

        GameObject.Find("Canvas").transform.Find("GardeningFlowers/AnimationHolder/Body/CharacterHolder/AnimationHolder").GetComponent<Animator>().SetTrigger("Basket");
        ResetLot();
    }
}
