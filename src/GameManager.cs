/*
 * Keeps one GameManager alive across scene loads and runs the gameplay of four level kinds:
 * cleaning a garden, growing flowers and vegetables, decorating, and filling flower shop orders.
 * Before a scene loads, levelType and levelNumber are set; onSceneLoaded then dispatches to the
 * matching Load method, which caches the 1-based level entry and drives UI objects found by tag or
 * by hierarchy path under "Canvas". Player actions decrease counters on the cached level, and when
 * a goal is met FinishLevel records progress in GlobalVariables and unlocks map levels. One
 * countdown coroutine, started by LoadGardeningFlowersLevel or StartTimer, decreases timer and
 * shows a time-up popup at zero. Update turns the Escape key into a per-scene back action.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
    //static variable so that this instance is set once in Awake, and then used without reninstantiating
    public static GameManager instance;

    [Header("Level data")]
    public LevelType levelType;
    /// <summary>
    /// levelNumber is 1-based: every per-type array below is read at levelNumber - 1, so level 1
    /// uses element 0.
    /// </summary>
    public int levelNumber;
    /// <summary>
    /// mapLevelNumber is the map position that FinishLevel records and unlocks from, kept apart
    /// from the per-type levelNumber.
    /// </summary>
    public int mapLevelNumber;
    public TypeOfPlants typeOfPlants;
    /// <summary>
    /// Seconds left on the countdown, shown as "m : ss" by UpdateTimerText.
    /// </summary>
    public int timer;

    public CleaningGardenLevel[] cleaningGardenLevels;
    public GardeningFlowersLevel[] gardeningFlowersLevels;
    /// <summary>
    /// Parallel to gardeningFlowersLevels: entry level-1 holds that growing level's time in
    /// seconds.
    /// </summary>
    public int[] gardeningFlowersTimes;
    public GardenDecorationLevel[] gardenDecorationLevels;
    public FlowerShopLevel[] flowerShopLevels;

    public MiniGameUnlockData[] miniGamesLevelUnlock;

    /// <summary>
    /// activeBasketType is the basket the player is building in; activeOrderType is the basket type
    /// of the order being matched, and the order checks read it rather than activeBasketType.
    /// </summary>
    public BasketType activeBasketType;
    /// <summary>
    /// Orders still to deliver in the shop level; LoadFlowerShopLevel sets it to 3 and
    /// CheckButtonClick lowers it.
    /// </summary>
    public int numberOfFlowerShopOrders;
    public BasketType activeOrderType;

    //cache variable
    private CleaningGardenLevel currentCGLevel;
    /// <summary>
    /// The growing level is taken through Clone(), and RegisterFullGrowth decreases the counters of
    /// that cloned object.
    /// </summary>
    private GardeningFlowersLevel currentGFLevel;
    private FlowerShopLevel currentFSLevel;
    private GardenDecorationLevel currentGDLevel;
    /// <summary>
    /// Index into currentCGLevel.instructions; it moves forward once for each tool whose objects
    /// are all cleaned and once for each later tool skipped because it has nothing left.
    /// </summary>
    private int currentInstructionIndex;
    /// <summary>
    /// The fixed order in which cleaning tools are offered; RegisterAction scans it forward to pick
    /// the next tool to show.
    /// </summary>
    private List<ToolType> ToolsOrder;
    /// <summary>
    /// Handle of the running countdown, kept so any restart can stop the previous one first and two
    /// countdowns never run at once.
    /// </summary>
    public Coroutine timerCoroutine;
    public Texture2D screen;

    private bool systemBackPressedAppQuit;

    //game manager that stores level data and assures that it won't be destroyed while changing scenes




    public void Awake()
    {
        // The first instance to wake becomes the shared one; any later copy, such as one placed in
        // another scene, destroys its own GameObject at once.
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            DestroyImmediate(gameObject);
        }

        // Marks the surviving instance rather than this object, so the kept manager stays alive
        // even when this Awake ran on a duplicate.
        DontDestroyOnLoad(instance);

        ToolsOrder = new List<ToolType>();

        // Rake is offered first and Duster last; any tool type not in this list, such as Hand,
        // gets -1 from IndexOf.
        ToolType[] toolsOrder = new ToolType[] { ToolType.Rake, ToolType.Broom, ToolType.Clippers, ToolType.CleaningLiquid, ToolType.Sponge, ToolType.Duster };
        foreach (ToolType item in toolsOrder)
        {
            ToolsOrder.Add(item);
        }
    }
    public void Start()
    {
        print(PlayerPrefs.GetString("Unlocked"));
        

    }

    /// <summary>
    /// Loads level that currently should be shown
    /// </summary>
    public void onSceneLoaded(Scene sm, LoadSceneMode mode)
    {
        Debug.Log("Handler OnSceneLoaded (ucitava nivo)");

        // No case matches an unknown levelType, so nothing is loaded; FinishLevel removes this
        // handler from sceneLoaded so later scenes such as the map don't load a level.
        switch (levelType)
        {
            case LevelType.CleaningGarden:
                LoadCleaningGardenLevel(levelNumber);
                break;
            case LevelType.FlowerShop:
                LoadFlowerShopLevel(levelNumber);
                break;
            case LevelType.GardenDecoration:
                LoadGardenDecorationLevel(levelNumber);
                break;
            case LevelType.GardeningFlowers:
                LoadGardeningFlowersLevel(levelNumber);
                break;
            default:
                break;
        }

    }

    public void StopTimerCoroutine()
    {
        // Stops the countdown if one was ever started; the handle is kept, so calling again just
        // stops the same coroutine again.
        if (timerCoroutine != null)
        {
            StopCoroutine(timerCoroutine);
        }

    }

    public void StartTimer()
    {
        if (timerCoroutine != null)
        {
            StopCoroutine(timerCoroutine);
        }

        // Started by name, so the coroutine method must keep the name TimerCountdown; it resumes
        // from whatever timer currently holds.
        timerCoroutine = StartCoroutine("TimerCountdown");
    }

    /// <summary>
    /// Stores finished levels and unlocks new levels
    /// </summary>
    public void FinishLevel(bool showPopUp)
    {
        print("游戏结束");
        // Unsubscribing first stops the next scene load, usually the map, from reloading this
        // level.
        SceneManager.sceneLoaded -= onSceneLoaded;
        StopTimerCoroutine();

        // lastFinished only grows: with lastFinished 5 and mapLevelNumber 3 it stays 5, but it is
        // saved in either case.
        if (GlobalVariables.lastFinished < mapLevelNumber)
        {
            GlobalVariables.lastFinished = mapLevelNumber;
        }
        GlobalVariables.SaveLastFinished();
        // finishedLevels is kept free of duplicates, and saving happens only when a new level is
        // added.
        if (!GlobalVariables.finishedLevels.Contains(mapLevelNumber))
        {
            GlobalVariables.finishedLevels.Add(mapLevelNumber);
            GlobalVariables.SaveFinished();
        }
        if (showPopUp)
        {
            GameObject.Find("Canvas").GetComponent<MenuManager>().ShowPopUpMenu(GameObject.Find("Canvas").transform.Find("PopUps/PopUpLevelCompleteGardenDecoration").gameObject);
        }
        // Only map levels below 4 unlock the level four places ahead, and only while nextToPlay is
        // behind that level; for example finishing map level 2 with nextToPlay 3 unlocks level 6.
        if (GlobalVariables.nextToPlay < mapLevelNumber + 4)
        {
            if(mapLevelNumber < 4)
            {
                UnlockLevel(mapLevelNumber + 4);
            }
        }
        // nextToPlay moves to the following map level only when that level is already unlocked and
        // nextToPlay is behind it, so it never moves backwards: finishing 5 with 6 unlocked and
        // nextToPlay 5 gives 6.
        if(GlobalVariables.unlockedLevels.Contains(mapLevelNumber + 1) && GlobalVariables.nextToPlay < mapLevelNumber + 1)
        {
            GlobalVariables.nextToPlay = mapLevelNumber + 1;
        }
        GlobalVariables.SaveNextToPlay();

    }
    
    public void UnlockLevel(int levelToUnlock)
    {
        // Unlocking a level that is already unlocked changes and saves nothing.
        if (!GlobalVariables.unlockedLevels.Contains(levelToUnlock))
        {
            // nextToPlay follows only when it sits right before the new level: with nextToPlay 5,
            // unlocking 6 sets it to 6, while unlocking 7 leaves it at 5.
            if (GlobalVariables.nextToPlay == levelToUnlock - 1)
            {
                GlobalVariables.nextToPlay = levelToUnlock;
            }
            GlobalVariables.SaveNextToPlay();
            GlobalVariables.unlockedLevels.Add(levelToUnlock);
            GlobalVariables.SaveUnlockedLevelsToPrefs();
        }

    }

    /// <summary>
    /// Maps each tool to the counter of objects it cleans and reports whether any remain; a zero or
    /// negative count means done. Any tool without its own case, Hand included, checks
    /// numberOfTrash.
    /// </summary>
    public bool HasNotCleanedObjects(ToolType type)
    {
        switch (type)
        {
            case ToolType.Broom:
                if (currentCGLevel.numberOfBroomable > 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }

            case ToolType.CleaningLiquid:
                if (currentCGLevel.numberOfStains > 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            case ToolType.Clippers:
                if (currentCGLevel.numberOfBranches > 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            case ToolType.Duster:
                if (currentCGLevel.numberOfWebs > 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            case ToolType.Rake:
                if (currentCGLevel.numberOfLeaves > 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            case ToolType.Sponge:
                if (currentCGLevel.numberOfFoams > 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            default:
                if (currentCGLevel.numberOfTrash > 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }


        }
    }

    public void RegisterAction(ToolType type)
    {
        // Called once for each object cleaned with a tool. The counter is decreased before the
        // check, so the object just cleaned already counts as gone.
        GameObject toolHolder = GameObject.FindGameObjectWithTag("Tools");

        //get the index of cleaning type

        int indexOfClickedTool = ToolsOrder.IndexOf(type);

        DecreaseLeftNumberOfTrashType(type);

        // Nothing more happens while the tool still has objects left; the rest runs only when this
        // tool's category has just been emptied.
        if (!HasNotCleanedObjects(type))
        {
            //if no cleanable object of the object, dissable it
            if (type != ToolType.Hand)
            {
                // Hand has no button under the tool holder, so only real tool buttons are hidden
                // by name.
                toolHolder.transform.Find(type.ToString()).gameObject.SetActive(false);
            }


            //increase by 1, so we can enable next tool (as it is currently enabled)
            indexOfClickedTool++;

            //increase instruction index as well
            currentInstructionIndex++;

            //enable next tool

            for (int i = indexOfClickedTool; i < ToolsOrder.Count; i++)
            {

                // Shows the first later tool that still has work. Every tool skipped also moves
                // the instruction on, so the hint stays matched: after Rake, with no broomable
                // objects but 3 branches, Broom is skipped, Clippers is shown and the index rises
                // by 2.
                if (HasNotCleanedObjects(ToolsOrder[i]))
                {
                    toolHolder.transform.Find(ToolsOrder[i].ToString()).gameObject.SetActive(true);
                    break;

                }
                else
                {
                    currentInstructionIndex++;
                }

            }

            UpdateInstructionText();

            // The tutorial animation is replayed after each emptied category until the cleaning
            // tutorial is marked passed.
            if (!GlobalVariables.CGTutorialPassed)
            {
                GameObject.Find("Canvas").transform.Find("CleaningGardenView/AnimationHolder/Body/Tutorial").GetComponent<TutorialScript>().PlayAnimation(levelType);
            }

            SoundManager.Instance.PlaySound(SoundManager.Instance.particle);

            GameObject.Find("Canvas").transform.Find("CleaningGardenView/AnimationHolder/Body/Sparkles").GetComponent<Animator>().SetTrigger("Sparkle");

        }

    }

    /// <summary>
    /// Decreases the counter for the tool's category; counters are not clamped, so extra calls can
    /// make them negative.
    /// </summary>
    public void DecreaseLeftNumberOfTrashType(ToolType type)
    {
        switch (type)
        {
            case ToolType.Rake:
                currentCGLevel.numberOfLeaves--;
                break;
            case ToolType.Clippers:
                currentCGLevel.numberOfBranches--;
                break;
            case ToolType.Duster:
                currentCGLevel.numberOfWebs--;

                // Webs are the Duster's category, and Duster is last in ToolsOrder, so emptying
                // them ends the level with sparkles and the completion popup. Finishing level 1
                // also marks the cleaning tutorial as passed.
                if (currentCGLevel.numberOfWebs <= 0)
                {

                    SoundManager.Instance.PlaySound(SoundManager.Instance.particle);
                    GameObject.Find("Canvas").transform.Find("CleaningGardenView/AnimationHolder/Body/Sparkles").GetComponent<Animator>().SetTrigger("SparkleLevelComplete");

                    if (levelNumber == 1)
                    {
                        GlobalVariables.CGTutorialPass();
                    }
                    FinishLevel(true);
                    
                }

                break;
            case ToolType.Broom:
                currentCGLevel.numberOfBroomable--;
                break;
            case ToolType.CleaningLiquid:
                currentCGLevel.numberOfStains--;
                break;
            case ToolType.Sponge:
                currentCGLevel.numberOfFoams--;
                break;
            default:
                currentCGLevel.numberOfTrash--;
                break;
        }

    }

    public void LoadCleaningGardenLevel(int level)
    {
        // level is 1-based; 0 or a value past the array length throws an index exception.
        currentCGLevel = cleaningGardenLevels[level-1];
        

        levelNumber = level;
        levelType = LevelType.CleaningGarden;



        // Resetting the index before updating the text makes the hint show the first instruction.
        currentInstructionIndex = 0;
        UpdateInstructionText();

        if (!GlobalVariables.CGTutorialPassed)
        {
            GameObject.Find("Canvas").transform.Find("CleaningGardenView/AnimationHolder/Body/Tutorial").GetComponent<TutorialScript>().PlayAnimation(levelType);
        }





    }

    public void RestartCleaningGardenLevel()
    {
        currentInstructionIndex = 0;

        // Reloads the scene named "CleaningGarden" plus the level number, for example
        // "CleaningGarden3"; the level's data is loaded again by onSceneLoaded while that handler
        // is subscribed.
        SceneManager.LoadScene("CleaningGarden" + levelNumber.ToString());
        
    }

    public void UpdateInstructionText()
    {

        // When the index has run past the instruction list, the previous text stays while the
        // cloud is still shown. The cloud is a sibling of the Tools object, and its text sits in
        // its first child.
        if (currentCGLevel.instructions.Count > currentInstructionIndex)
        {
            GameObject.FindGameObjectWithTag("Tools").transform.parent.Find("HintCloud").GetChild(0).GetComponent<Text>().text = currentCGLevel.instructions[currentInstructionIndex];
        }

        GameObject.FindGameObjectWithTag("Tools").transform.parent.Find("HintCloud").gameObject.SetActive(true);


    }

    public void LoadGardenDecorationLevel(int level)
    {
        currentGDLevel = gardenDecorationLevels[level-1];


        levelNumber = level;
        levelType = LevelType.GardenDecoration;

        // Looked up before the prefs are loaded; the buttons' order decides which saved index each
        // one gets.
        GameObject changeButtons = GameObject.FindGameObjectWithTag("ChangeButtons");

        //load decoration from playerPrefs
        LoadDecorationFromPrefs();


        //if it was played before change sprites acording to saved indexes
        if (currentGDLevel.decorated)
        {

            // Button i takes saved index i, so the saved list needs at least as many entries as
            // there are change buttons.
            for (int i = 0; i < changeButtons.transform.childCount; i++)
            {
                changeButtons.transform.GetChild(i).gameObject.GetComponent<ChangeDecoration>().ChangeImage(currentGDLevel.indexesOfSprites[i]);
            }

        }

    }

    public void SaveDecorationToPrefs()
    {

        // Nothing is written until the level is flagged decorated, which FlagDecorated does.
        if (currentGDLevel.decorated)
        {


            // Builds a comma list with a trailing comma, stored under "GD" plus the level number:
            // indexes [2, 0, 1] on level 3 become "2,0,1," under key "GD3".
            string decoratedSprites = string.Empty;
            foreach (int index in currentGDLevel.indexesOfSprites)
            {
                decoratedSprites += index.ToString() + ',';
            }

            PlayerPrefs.SetString("GD" + levelNumber.ToString(), decoratedSprites);
            PlayerPrefs.Save();

        }


    }

    public void LoadDecorationFromPrefs()
    {
        // Clearing first keeps a reload from appending to the previous session's indexes.
        currentGDLevel.indexesOfSprites.Clear();
        if (PlayerPrefs.HasKey("GD" + levelNumber.ToString()))
        {

            currentGDLevel.decorated = true;

            int number;
            string indexes = PlayerPrefs.GetString("GD" + levelNumber.ToString());
            // The trailing comma leaves an empty last piece, which TryParse rejects, so "2,0,1,"
            // reads back as 2, 0, 1; any other piece that is not a number is dropped as well.
            foreach (string currValue in indexes.Split(','))
            {
                if (int.TryParse(currValue, out number))
                {
                    currentGDLevel.indexesOfSprites.Add(number);
                }

            }

        }
        else
        {
            GameObject changeButtons = GameObject.FindGameObjectWithTag("ChangeButtons");

            // With nothing saved, each button defaults to its last image: a button with 4 images
            // gets index 3. The decorated flag is not changed in this case.
            for (int i = 0; i < changeButtons.transform.childCount; i++)
            {
                currentGDLevel.indexesOfSprites.Add(changeButtons.transform.GetChild(i).gameObject.GetComponent<ChangeDecoration>().images.Length - 1);
            }

        }
    }

    public void FlagDecorated()
    {

        currentGDLevel.decorated = true;


    }

    public void SetDecorationData(int index, int spriteIndex)
    {
        // index is the change button's position among the ChangeButtons children, matching the
        // order used when loading.
        currentGDLevel.indexesOfSprites[index] = spriteIndex;
    }

    public int GetDecorationData(int index)
    {
        return currentGDLevel.indexesOfSprites[index];
    }

    public void LoadGardeningFlowersLevel(int level)
    {

        levelNumber = level;
        levelType = LevelType.GardeningFlowers;
        typeOfPlants = TypeOfPlants.Flowers;
        // The growing level always starts with flowers; vegetables follow once every flower goal
        // is met.
        currentGFLevel = gardeningFlowersLevels[level - 1].Clone();

        timer = gardeningFlowersTimes[level - 1];
        StopTimerCoroutine();
        // The old countdown is stopped before a new one starts, so restarting a level never leaves
        // two countdowns running.
        timerCoroutine = StartCoroutine("TimerCountdown");

        ResetSeedPanels();
        UpdateRequests(typeOfPlants);

        if(!GlobalVariables.GFTutorialPassed)
        {
            GameObject.Find("Canvas").transform.Find("GardeningFlowers/AnimationHolder/Body/Tutorial").GetComponent<TutorialScript>().PlayAnimation(levelType);
        }


        // This also writes the full level time into timer again, after the countdown has already
        // taken its first step.
        ResetGardeningFlowersLevel();

        Transform lotsHolder = GameObject.Find("Canvas").transform.Find("GardeningFlowers/AnimationHolder/Body/Lots");
        // The bound is inclusive, so level 1 enables lots 0 and 1 and level 3 enables four lots;
        // Lots needs at least level + 1 children.
        for (int i = 0; i <= level; i++)
        {

            lotsHolder.GetChild(i).gameObject.SetActive(true);
        }

    }

    public void ResetGardeningFlowersLevel()
    {

        Transform lotsHolder = GameObject.Find("Canvas").transform.Find("GardeningFlowers/AnimationHolder/Body/Lots");

        for (int i = 0; i < lotsHolder.childCount; i++)
        {

            lotsHolder.GetChild(i).GetComponent<ChangeLotImage>().ResetLot();
        }


        timer = gardeningFlowersTimes[levelNumber - 1];

    }

    public void UpdateRequests(TypeOfPlants typeOfPlants)
    {

        GameObject gardeningGoal = GameObject.FindGameObjectWithTag("GardeningGoal");
        // Every goal slot is hidden first, so slots left over from a longer list of goals don't
        // stay visible.
        for (int i = 0; i < gardeningGoal.transform.childCount; i++)
        {

            gardeningGoal.transform.GetChild(i).gameObject.SetActive(false);
        }

        if (typeOfPlants == TypeOfPlants.Flowers)
        {
            int k = 0;
            // Slot k shows plant k and its remaining count from the parallel times list, for
            // example "x2"; plants already done still show as "x0". There must be as many goal
            // slots as plants.
            foreach (Sprite flower in currentGFLevel.flowersToGrow)
            {
                gardeningGoal.transform.GetChild(k).gameObject.SetActive(true);
                gardeningGoal.transform.GetChild(k).GetChild(0).GetComponent<Image>().sprite = flower;
                gardeningGoal.transform.GetChild(k).GetChild(1).GetComponent<Text>().text = "x" + currentGFLevel.timesToGrowFlowers[k];
                k++;
            }
        }
        else
        {
            int k = 0;
            foreach (Sprite vege in currentGFLevel.vegetablesToGrow)
            {          
                gardeningGoal.transform.GetChild(k).gameObject.SetActive(true);
                gardeningGoal.transform.GetChild(k).GetChild(0).GetComponent<Image>().sprite = vege;
                gardeningGoal.transform.GetChild(k).GetChild(1).GetComponent<Text>().text = "x" + currentGFLevel.timesToGrowVegetables[k];
                k++;
            }
        }
    }

    public void RegisterFullGrowth(Sprite s)
    {
        if (typeOfPlants == TypeOfPlants.Flowers)
        {
            // Only sprites that are goals and still needed are counted, so a count never drops
            // below zero; unwanted plants just refresh the display. IndexOf uses the first
            // matching entry.
            if (
                currentGFLevel.flowersToGrow.Contains(s)
                && currentGFLevel.timesToGrowFlowers[currentGFLevel.flowersToGrow.IndexOf(s)] != 0)
            {
                currentGFLevel.timesToGrowFlowers[currentGFLevel.flowersToGrow.IndexOf(s)]--;
            }
            UpdateRequests(typeOfPlants);
            CheckProgressGF();
        }
        else
        {
            if (
                currentGFLevel.vegetablesToGrow.Contains(s) 
                && currentGFLevel.timesToGrowVegetables[currentGFLevel.vegetablesToGrow.IndexOf(s)] != 0)
            {
                currentGFLevel.timesToGrowVegetables[currentGFLevel.vegetablesToGrow.IndexOf(s)]--;
            }
            UpdateRequests(typeOfPlants);
            CheckProgressGF();
        }
    }

    public void CheckProgressGF()
    {
        if (typeOfPlants == TypeOfPlants.Flowers)
        {
            // The phase counts as finished when no count is above zero; an empty list counts as
            // finished.
            bool isLevelFinished = true;
            foreach (int i in currentGFLevel.timesToGrowFlowers)
            {
                if (i > 0)
                {
                    isLevelFinished = false;
                    break;
                }
            }
            if (isLevelFinished)
            {
                GameObject.Find("Canvas").GetComponent<MenuManager>().ShowPopUpMessage("GOOD JOB!", "NOW LETS GROW SOME FRUITS/VEGETABLES");
                // The switch to vegetables resets the lots and the timer value, but the countdown
                // is stopped here and stays stopped until something calls StartTimer.
                ChangePlantType(TypeOfPlants.Vegetables);
                StopTimerCoroutine();
                GameObject.Find("Canvas").transform.Find("GardeningFlowers/AnimationHolder/Body/CharacterHolder/AnimationHolder").GetComponent<Animator>().Play("CharacterHappyDeparting");
            }
        }
        else
        {
            bool isLevelFinished = true;
            foreach (int i in currentGFLevel.timesToGrowVegetables)
            {
                if (i > 0)
                {
                    isLevelFinished = false;
                    break;
                }
            }
            if (isLevelFinished)
            {
                GameObject.Find("Canvas").transform.Find("GardeningFlowers/AnimationHolder/Body/CharacterHolder/AnimationHolder").GetComponent<Animator>().Play("CharacterHappyDeparting");
                // The vegetable phase ends the whole level; FinishLevel also stops the countdown.
                FinishLevel(true);
            }
        }
    }

    public void ChangePlantType(TypeOfPlants type)
    {

        // The plant type must be set before UpdateRequests, which picks the flower or vegetable
        // lists from its argument.
        typeOfPlants = type;
        UpdateRequests(typeOfPlants);

        ResetSeedPanels();


        ResetGardeningFlowersLevel();
    }

    public void ResetSeedPanels()
    {
        GameObject toolHolder = GameObject.FindGameObjectWithTag("Tools");
        toolHolder.transform.Find("SeedsFlowers").gameObject.SetActive(false);
        toolHolder.transform.Find("SeedsVegetables").gameObject.SetActive(false);
    }

    public void LoadFlowerShopLevel(int level)
    {
        levelNumber = level;
        levelType = LevelType.FlowerShop;

        // Every shop level starts in the Type1 basket with 3 orders, whatever its number. The
        // timer value is shown here but not started; StartTimer does that.
        activeBasketType = BasketType.Type1;
        currentFSLevel = flowerShopLevels[level-1];

        timer = currentFSLevel.time;
        UpdateTimerText();

        numberOfFlowerShopOrders = 3;
        ResetOrder();
        ResetCreation();
        UpdateOrderIcon();
        SoundManager.Instance.PlaySound(SoundManager.Instance.alert);
    }

    public void ChangeBasket(BasketType type)
    {
        // Choosing the basket already active does nothing. Otherwise the creation moves first,
        // because ChangeBasketOfCreation reads activeBasketType to know which basket is the
        // source.
        if (activeBasketType != type)
        {
            ChangeBasketOfCreation();
            activeBasketType = type;
        }

    }

    public void ChangeBasketOfCreation()
    {
        Transform type1Basket = FindObjectOfType<Canvas>().transform.Find("FlowerShop/AnimationHolder/Body/Made/Type1");
        Transform type2Basket = FindObjectOfType<Canvas>().transform.Find("FlowerShop/AnimationHolder/Body/Made/Type2");

        // Copies the creation to the other basket: each visible part is enabled there by the same
        // child name, and the five named part sprites are copied over. The source basket is then
        // cleared, and any part that only existed in the target stays as it was.
        if (activeBasketType == BasketType.Type1)
        {
            for (int i = 0; i < type1Basket.childCount; i++)
            {
                if (type1Basket.GetChild(i).gameObject.activeSelf)
                {
                    type2Basket.Find(type1Basket.GetChild(i).name).gameObject.SetActive(true);
                }
            }

            type2Basket.Find("Canvas").GetComponent<Image>().sprite = type1Basket.Find("Canvas").GetComponent<Image>().sprite;
            type2Basket.Find("Flowers").GetComponent<Image>().sprite = type1Basket.Find("Flowers").GetComponent<Image>().sprite;
            type2Basket.Find("Ribbon").GetComponent<Image>().sprite = type1Basket.Find("Ribbon").GetComponent<Image>().sprite;
            type2Basket.Find("Card").GetComponent<Image>().sprite = type1Basket.Find("Card").GetComponent<Image>().sprite;
            type2Basket.Find("Card2").GetComponent<Image>().sprite = type1Basket.Find("Card2").GetComponent<Image>().sprite;


            for (int i = 0; i < type1Basket.childCount; i++)
            {
                type1Basket.GetChild(i).gameObject.SetActive(false);
            }
        }
        else
        {
            // The count comes from Type1 while Type2 children are read, so both baskets must have
            // the same number of children.
            for (int i = 0; i < type1Basket.childCount; i++)
            {
                if (type2Basket.GetChild(i).gameObject.activeSelf)
                {
                    type1Basket.Find(type2Basket.GetChild(i).name).gameObject.SetActive(true);
                }
            }

            type1Basket.Find("Canvas").GetComponent<Image>().sprite = type2Basket.Find("Canvas").GetComponent<Image>().sprite;
            type1Basket.Find("Flowers").GetComponent<Image>().sprite = type2Basket.Find("Flowers").GetComponent<Image>().sprite;
            type1Basket.Find("Ribbon").GetComponent<Image>().sprite = type2Basket.Find("Ribbon").GetComponent<Image>().sprite;
            type1Basket.Find("Card").GetComponent<Image>().sprite = type2Basket.Find("Card").GetComponent<Image>().sprite;
            type1Basket.Find("Card2").GetComponent<Image>().sprite = type2Basket.Find("Card2").GetComponent<Image>().sprite;

            for (int i = 0; i < type2Basket.childCount; i++)
            {
                type2Basket.GetChild(i).gameObject.SetActive(false);
            }
        }
    }

    public void ResetCreation()
    {
        Transform type1Basket = FindObjectOfType<Canvas>().transform.Find("FlowerShop/AnimationHolder/Body/Made/Type1");
        Transform type2Basket = FindObjectOfType<Canvas>().transform.Find("FlowerShop/AnimationHolder/Body/Made/Type2");
        for (int i = 0; i < type1Basket.childCount; i++)
        {
            type1Basket.GetChild(i).gameObject.SetActive(false);
        }
        for (int i = 0; i < type2Basket.childCount; i++)
        {
            type2Basket.GetChild(i).gameObject.SetActive(false);
        }

        // The check button stays hidden until CheckIfCreationDone finds the creation matches the
        // order.
        GameObject.Find("Canvas").transform.Find("FlowerShop/AnimationHolder/Body/CheckButton").gameObject.SetActive(false);


    }

    public void ResetBasket()
    {
        Transform basket;

        // Clears the basket the character holds for the active basket type only.
        if (activeBasketType == BasketType.Type1)
        {
            basket = FindObjectOfType<Canvas>().transform.Find("FlowerShop/AnimationHolder/Body/CharacterHolder/AnimationHolder/Basket/Type1");
        }
        else
        {
            basket = FindObjectOfType<Canvas>().transform.Find("FlowerShop/AnimationHolder/Body/CharacterHolder/AnimationHolder/Basket/Type2");
        }
        for (int i = 0; i < basket.childCount; i++)
        {
            basket.GetChild(i).gameObject.SetActive(false);
        }
    }

    public void ResetOrder()
    {
        Transform order1 = FindObjectOfType<Canvas>().transform.Find("FlowerShop/AnimationHolder/Body/Order/Type1");
        for (int i = 0; i < order1.childCount; i++)
        {
            order1.GetChild(i).gameObject.SetActive(false);
        }
        order1.gameObject.SetActive(false);


        Transform order2 = FindObjectOfType<Canvas>().transform.Find("FlowerShop/AnimationHolder/Body/Order/Type2");
        for (int i = 0; i < order2.childCount; i++)
        {
            order2.GetChild(i).gameObject.SetActive(false);
        }
        order2.gameObject.SetActive(false);
        // Both order panels and the order counter icon are hidden; UpdateOrderIcon shows the icon
        // again.
        FindObjectOfType<Canvas>().transform.Find("FlowerShop/AnimationHolder/Body/Order/Icon").gameObject.SetActive(false);
    }

    public void GenerateOrder()
    {
        Transform order = FindObjectOfType<Canvas>().transform.Find("FlowerShop/AnimationHolder/Body/Order");
        // Building the order's contents is left to the FlowerShopGenerateOrder component, which
        // receives the level number.
        order.GetComponent<FlowerShopGenerateOrder>().GenerateOrder(levelNumber);
    }

    public void UpdateOrderIcon()
    {
        FindObjectOfType<Canvas>().transform.Find("FlowerShop/AnimationHolder/Body/Order/Icon").gameObject.SetActive(true);
        FindObjectOfType<Canvas>().transform.Find("FlowerShop/AnimationHolder/Body/Order/Icon/Text").GetComponent<Text>().text = numberOfFlowerShopOrders.ToString();
    }

    public bool CheckIfCorrectSpriteClicked(Sprite sprite)
    {
        Transform order;
        if (activeOrderType == BasketType.Type1)
        {
            order = FindObjectOfType<Canvas>().transform.Find("FlowerShop/AnimationHolder/Body/Order/Type1");

        }
        else
        {
            order = FindObjectOfType<Canvas>().transform.Find("FlowerShop/AnimationHolder/Body/Order/Type2");
        }

        // True when any visible part of the current order uses this same Sprite object; hidden
        // order parts never match.
        for (int i = 0; i < order.childCount; i++)
        {
            if (order.GetChild(i).gameObject.activeSelf && order.GetChild(i).GetComponent<Image>().sprite == sprite)
                return true;
        }

        return false;
    }

    public void CheckIfCreationDone()
    {

        SoundManager.Instance.PlaySound(SoundManager.Instance.flowers);

        Transform made;
        Transform order;
        if (activeOrderType == BasketType.Type1)
        {
            made = FindObjectOfType<Canvas>().transform.Find("FlowerShop/AnimationHolder/Body/Made/Type1");
            order = FindObjectOfType<Canvas>().transform.Find("FlowerShop/AnimationHolder/Body/Order/Type1");

        }
        else
        {
            made = FindObjectOfType<Canvas>().transform.Find("FlowerShop/AnimationHolder/Body/Made/Type2");
            order = FindObjectOfType<Canvas>().transform.Find("FlowerShop/AnimationHolder/Body/Order/Type2");
        }

        // Each visible order part must have a same-named, visible part in the creation with the
        // same sprite, and the first mismatch returns without any effect. Extra parts in the
        // creation that the order lacks do not block success, and an inactive order panel never
        // succeeds.
        for (int i = 0; i < order.childCount; i++)
        {
            string childName = order.GetChild(i).gameObject.name;
            if (!order.gameObject.activeSelf)
            {
                return;
            }
            if (order.GetChild(i).gameObject.activeSelf)
            {
                if (!made.Find(childName).gameObject.activeSelf)
                {
                    return;
                }
                else if (made.Find(childName).GetComponent<Image>().sprite != order.GetChild(i).GetComponent<Image>().sprite)
                {
                    return;
                }
            }

        }

        GameObject.Find("Canvas").transform.Find("FlowerShop/AnimationHolder/Body/CheckButton").gameObject.SetActive(true);

        GameObject.Find("Canvas").transform.Find("FlowerShop/AnimationHolder/Body/Sparkles").GetComponent<Animator>().SetTrigger("SparkleFlowerShop");
        SoundManager.Instance.PlaySound(SoundManager.Instance.particle);
        GameObject.Find("Canvas").transform.Find("FlowerShop/AnimationHolder/Body/Tutorial").GetComponent<TutorialScript>().StopAnimation();

        // Level 1 is the shop tutorial, so a first matching creation marks it as passed.
        if (levelNumber == 1)
        {
            GlobalVariables.FSTutorialPass();
        }

        // On the last order the countdown stops as soon as the creation matches, so time can't run
        // out while the last basket waits for the check button.
        if (numberOfFlowerShopOrders == 1)
        {
            StopTimerCoroutine();
        }
    }

    public void CheckButtonClick()
    {

        // The count is lowered first so the icon and CheckIfLevelDone see the value after this
        // delivery: 3 becomes 2 and the icon shows "2", while delivering at 1 gives 0 and ends the
        // level.
        numberOfFlowerShopOrders--;
        Transform made;
        Transform madeHolder;

        if (activeOrderType == BasketType.Type1)
        {
            made = FindObjectOfType<Canvas>().transform.Find("FlowerShop/AnimationHolder/Body/Made/Type1");
            madeHolder = FindObjectOfType<Canvas>().transform.Find("FlowerShop/AnimationHolder/Body/CharacterHolder/AnimationHolder/Basket/Type1");

            for (int i = 0; i < made.childCount; i++)
            {
                // Children are paired by position, not by name, so the creation and the
                // character's basket must list their parts in the same order; only the visible
                // parts are switched on.
                madeHolder.GetChild(i).GetComponent<Image>().sprite = made.GetChild(i).GetComponent<Image>().sprite;

                if (made.GetChild(i).gameObject.activeSelf)
                {
                    madeHolder.GetChild(i).gameObject.SetActive(true);
                }

            }
        }
        else
        {
            made = FindObjectOfType<Canvas>().transform.Find("FlowerShop/AnimationHolder/Body/Made/Type2");
            madeHolder = FindObjectOfType<Canvas>().transform.Find("FlowerShop/AnimationHolder/Body/CharacterHolder/AnimationHolder/Basket/Type2");

            for (int i = 0; i < made.childCount; i++)
            {
                madeHolder.GetChild(i).GetComponent<Image>().sprite = made.GetChild(i).GetComponent<Image>().sprite;

                if (made.GetChild(i).gameObject.activeSelf)
                {
                    madeHolder.GetChild(i).gameObject.SetActive(true);
                }
            }
        }

        GameObject.Find("Canvas").transform.Find("FlowerShop/AnimationHolder/Body/CharacterHolder/AnimationHolder").GetComponent<Animator>().Play("CharacterHappyDeparting");



        ResetOrder();
        UpdateOrderIcon();
        ResetCreation();
        CheckIfLevelDone();




    }

    public void CheckIfLevelDone()
    {
        // Zero or below ends the level with the completion popup; on level 1 the shop tutorial is
        // also marked passed.
        if (numberOfFlowerShopOrders <= 0)
        {
            FinishLevel(true);

            if (levelNumber == 1)
            {
                GlobalVariables.FSTutorialPass();

            }
        }

    }

    public IEnumerator TimerCountdown()
    {

        // The value drops before the first wait, so the display moves at once: starting at 90 it
        // shows "1 : 29" right away and "0 : 00" after 89 seconds, and the loop ends after the
        // 90th second. A timer of 0 or less skips straight to time-up.
        while (timer > 0)
        {
            timer = timer - 1;
            UpdateTimerText();

            yield return new WaitForSeconds(1f);
        }

        //level ended
        if (levelType == LevelType.FlowerShop)
        {
            GameObject.Find("Canvas").transform.Find("FlowerShop/AnimationHolder/Body/CharacterHolder/AnimationHolder").GetComponent<Animator>().Play("CharacterMadDeparting");
        }
        if (levelType == LevelType.GardeningFlowers)
        {
            GameObject.Find("Canvas").transform.Find("GardeningFlowers/AnimationHolder/Body/CharacterHolder/AnimationHolder").GetComponent<Animator>().Play("CharacterMadDeparting");
        }
        GameObject.Find("Canvas").GetComponent<MenuManager>().ShowPopUpMenu(GameObject.Find("Canvas").transform.Find("PopUps/PopUpTimeUp").gameObject);

    }

    public void UpdateTimerText()
    {
        GameObject timerText = GameObject.FindGameObjectWithTag("Timer");

        // Scenes without an object tagged "Timer" are skipped.
        if (timerText != null)
        {
            // Integer division gives whole minutes, and seconds are padded to two digits: 125
            // shows as "2 : 05" and 60 as "1 : 00".
            string minutes = (timer / 60).ToString();
            int sTemp = timer % 60;
            string seconds = string.Empty;
            if (sTemp < 10)
            {
                seconds = "0" + sTemp.ToString();
            }
            else
            {
                seconds = sTemp.ToString();
            }
            timerText.transform.GetChild(0).GetComponent<Text>().text = minutes + " : " + seconds;
        }

    }

    public void RestartLevel()
    {
        // Only the cleaning level reloads its scene; the other types run their Load method again
        // inside the scene already open.
        switch (levelType)
        {
            case LevelType.CleaningGarden:
                RestartCleaningGardenLevel();
                break;
            case LevelType.GardenDecoration:
                LoadGardenDecorationLevel(levelNumber);
                break;
            case LevelType.GardeningFlowers:
                LoadGardeningFlowersLevel(levelNumber);
                break;
            case LevelType.FlowerShop:
                LoadFlowerShopLevel(levelNumber);
                break;
            default:
                break;
        }
    }


    public void ResetMap()
    {
        GlobalVariables.unlockedLevels.Clear();
        GlobalVariables.finishedLevels.Clear();
        // The prefs are wiped, then each GlobalVariables Load call refills its values from the
        // emptied store. The second DeleteAll leaves the store empty even if any of those loads
        // wrote to it.
        PlayerPrefs.DeleteAll();
        GlobalVariables.LoadFinished();
        GlobalVariables.LoadUnlockedLevelsFromPrefs();
        GlobalVariables.LoadNextToPlay();
        GlobalVariables.LoadMiniGameType();
        GlobalVariables.LoadLastFinished();
        GlobalVariables.LoadTutorialVars();

        PlayerPrefs.DeleteAll();
    }


    public void Update()
    {
        //handles the back button depending on the active scene

        if (Input.GetKeyUp("escape"))
        {
            // Escape is also what the Android back button sends; the action depends on the open
            // scene's name.
            switch (SceneManager.GetActiveScene().name)
            {
                case "Home":
                    {
                        // In Home the press only sets this flag; no scene change or popup happens
                        // here.
                        systemBackPressedAppQuit = true;

                        break;
                    }
                case "Map":
                    {
                        SceneManager.LoadScene("Home");
                        break;
                    }
                case "MemoryGame":
                    {
                        GameObject.Find("Canvas").GetComponent<MenuManager>().ShowPopUpMenu(GameObject.Find("Canvas").transform.Find("PopUps/PopUpDialog").gameObject);
                        break;
                    }
                case "MiniGameFruitSlice":
                    {
                        GameObject.Find("Canvas").GetComponent<MenuManager>().ShowPopUpMenu(GameObject.Find("Canvas").transform.Find("PopUps/PopUpDialog").gameObject);
                        break;
                    }

                default:
                    {
                        // Level scenes other than decoration ask for confirmation before returning
                        // to the map.
                        if (levelType != LevelType.GardenDecoration)
                        {
                            GameObject.Find("Canvas").GetComponent<MenuManager>().ShowPopUpMenu(GameObject.Find("Canvas").transform.Find("PopUps/PopUpDialogBackToMap").gameObject);
                        }
                        else
                        {
                            // The decoration level is recorded as finished without a popup. The
                            // interstitial handler is subscribed before the map loads so it runs
                            // when the map scene arrives.
                            SceneManager.sceneLoaded += GameObject.Find("Canvas").GetComponent<MenuManager>().ShowBackInterstitial;

                            FinishLevel(false);
                            SceneManager.LoadScene("Map");
                        }

                        break;
                    }
            }

        }


    }


}
