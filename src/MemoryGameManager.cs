/*
 * Builds and runs the levels of a card-matching game. Each build draws distinct face sprites from
 * a pool and shuffles a list that holds every sprite index twice. It then lays the cards out in a
 * grid centred on the origin and turns them face down. The build runs in a coroutine that waits
 * briefly, calls SelectSpritesForGame, RandomizeIndices, SetSpritesAndIndicesToCards and
 * TurnAllCardsToBack in that order, then updates the score text and advances currentLevel. Static
 * fields carry the level, score counters and pause flag across scene reloads, and this class
 * starts, tops up and resets the shared Timer instance.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using System;
using UnityEngine.SceneManagement;

public class MemoryGameManager : MonoBehaviour
{
    /// <summary>
    /// Cleared to zero every time a level is built.
    /// </summary>
    public static int hits;
    /// <summary>
    /// Feeds the score shown in pointsText; set to zero in Awake and on restart.
    /// </summary>
    public static int pairs;
    /// <summary>
    /// Raised by one on every build after the first, so it counts completed levels for the score.
    /// </summary>
    public static int levelsPassed;

    /// <summary>
    /// Holds the level the next build will create, not the one on screen, because the build
    /// coroutine raises it after laying out the cards. Being static, it keeps its value when the
    /// scene is reloaded.
    /// </summary>
    public static int currentLevel = 1;
    public static List<CardScript> clickedCards = new List<CardScript>();
    /// <summary>
    /// A separate flag from Timer.instance.gamePaused; PauseGame and UnpauseGame change only this
    /// one.
    /// </summary>
    public static bool gamePaused;
    /// <summary>
    /// Points at the most recently woken instance, since Awake overwrites it.
    /// </summary>
    public static MemoryGameManager memoryGameManager;

    public int size;
    /// <summary>
    /// Must hold at least as many cards as the largest level built places, which is 36 for level
    /// 10, or the layout loop indexes past its end.
    /// </summary>
    public CardScript[] cards;
    public Sprite[] cardBacks;
    /// <summary>
    /// Pool of unused face sprites; sprites move between this list and selectedSprites, so their
    /// combined count stays the same.
    /// </summary>
    public List<Sprite> listOfAllSprites;
    public List<Sprite> selectedSprites;
    /// <summary>
    /// One entry per card, each an index into selectedSprites that appears exactly twice, so every
    /// face has one matching partner.
    /// </summary>
    public List<int> randomizedIndices = new List<int>();
    public Sprite backImage;

    /// <summary>
    /// World-space distance between the centres of neighbouring cards, used both across and down.
    /// </summary>
    public float distanceBetweenCards = 1.7f;
    /// <summary>
    /// Seconds added to the clock on each level build after the first.
    /// </summary>
    public float timeForLevelCompleted;

    public Text pointsText;
    public int pointsForPair;
    public int pointsForCompletedLevel;

    public GameObject menuManager;
    public GameObject finishedGamePanel;
    public GameObject settingsPopup;

    private string[] finishMessages = new string[] { "Great job!", "Well done!", "Congratulations!", "Awesome!" };
    public Text finishMessage;

    /// <summary>
    /// Starting clock value in seconds; 1000 shows as 16:40 because 1000 / 60 = 16 and 1000 % 60 =
    /// 40.
    /// </summary>
    public static float startingTime = 1000;
    public static int levelToUnlock = 15;

    void Awake()
    {
        gamePaused = false;

        // currentLevel is static and survives scene loads, so it is only forced to 1 when it holds
        // zero.
        if (currentLevel == 0)
        {
            currentLevel = 1;
        }

        // Reset game
        pairs = 0;
        levelsPassed = 0;
        // The integer overload of Random.Range excludes its upper bound, so any element of
        // cardBacks can be picked. The back image must be chosen before the level build, which
        // assigns it to every card.
        int index = UnityEngine.Random.Range(0, cardBacks.Length);
        backImage = cardBacks[index];

        memoryGameManager = this;

        // Start game after delaying for 1 second
        Invoke("StartGame", 1f);

        // The build coroutine waits 0.3 seconds while StartGame runs after 1 second, so the cards
        // are laid out before the clock starts.
        SetAppropriateLevel();
    }

    // Start game method
    public void StartGame()
    {
        // Timer starts paused in its own Awake; this is what releases it, reached through the
        // delayed Invoke in Awake.
        Timer.instance.gamePaused = false;
    }

    // Selects all sprites for the cards for the current level
    public void SelectSpritesForGame()
    {
        // Each level draws a fixed number of distinct faces, half its card count: 2, 3, 3, 6, 6,
        // 8, 10, 15, 15 and 18 for levels 1 to 10. Each count must equal the number of distinct
        // values RandomizeIndices puts in for the same level. Any other level value selects
        // nothing.
        switch (currentLevel)
        {
            case 1:
            // Drawing without replacement keeps the chosen faces distinct. The pool must hold at
            // least as many sprites as the target; for example, a pool of 20 leaves 18 after level
            // 1. Remove deletes the first equal element, which is the drawn one when the pool has
            // no duplicates.
            while (selectedSprites.Count < 2)
            {
                int index = UnityEngine.Random.Range(0, listOfAllSprites.Count);
                selectedSprites.Add(listOfAllSprites[index]);
                listOfAllSprites.Remove(listOfAllSprites[index]);
            }
            break;
            case 2:
            while (selectedSprites.Count < 3)
            {
                int index = UnityEngine.Random.Range(0, listOfAllSprites.Count);
                selectedSprites.Add(listOfAllSprites[index]);
                listOfAllSprites.Remove(listOfAllSprites[index]);
            }
            break;
            case 3:
            while (selectedSprites.Count < 3)
            {
                int index = UnityEngine.Random.Range(0, listOfAllSprites.Count);
                selectedSprites.Add(listOfAllSprites[index]);
                listOfAllSprites.Remove(listOfAllSprites[index]);
            }
            break;
            case 4:
            while (selectedSprites.Count < 6)
            {
                int index = UnityEngine.Random.Range(0, listOfAllSprites.Count);
                selectedSprites.Add(listOfAllSprites[index]);
                listOfAllSprites.Remove(listOfAllSprites[index]);
            }
            break;
            case 5:
            while (selectedSprites.Count < 6)
            {
                int index = UnityEngine.Random.Range(0, listOfAllSprites.Count);
                selectedSprites.Add(listOfAllSprites[index]);
                listOfAllSprites.Remove(listOfAllSprites[index]);
            }
            break;
            case 6:
            while (selectedSprites.Count < 8)
            {
                int index = UnityEngine.Random.Range(0, listOfAllSprites.Count);
                selectedSprites.Add(listOfAllSprites[index]);
                listOfAllSprites.Remove(listOfAllSprites[index]);
            }
            break;
            case 7:
            while (selectedSprites.Count < 10)
            {
                int index = UnityEngine.Random.Range(0, listOfAllSprites.Count);
                selectedSprites.Add(listOfAllSprites[index]);
                listOfAllSprites.Remove(listOfAllSprites[index]);
            }
            break;
            case 8:
            while (selectedSprites.Count < 15)
            {
                int index = UnityEngine.Random.Range(0, listOfAllSprites.Count);
                selectedSprites.Add(listOfAllSprites[index]);
                listOfAllSprites.Remove(listOfAllSprites[index]);
            }
            break;
            case 9:
            while (selectedSprites.Count < 15)
            {
                int index = UnityEngine.Random.Range(0, listOfAllSprites.Count);
                selectedSprites.Add(listOfAllSprites[index]);
                listOfAllSprites.Remove(listOfAllSprites[index]);
            }
            break;
            case 10:
            while (selectedSprites.Count < 18)
            {
                int index = UnityEngine.Random.Range(0, listOfAllSprites.Count);
                selectedSprites.Add(listOfAllSprites[index]);
                listOfAllSprites.Remove(listOfAllSprites[index]);
            }
            break;
        }
    }

    // Pause game method
    public void PauseGame()
    {
        // Only the static flag changes; the Timer keeps running on its own gamePaused.
        gamePaused = true;
    }

    // Unpause game method
    public void UnpauseGame()
    {
        gamePaused = false;
    }

    // Used for randomizing the cards indices
    private void RandomizeIndices()
    {
        // Without clearing, entries from the previous level would stay in the list, and the while
        // loops would count them toward the target.
        randomizedIndices.Clear();

        // Each case drains, at random, a list that holds each face index twice, which shuffles the
        // pairs. For example, level 1 may turn {0, 1, 0, 1} into 1, 0, 0, 1.
        switch (currentLevel)
        {

            case 1:
            List<int> numbers1 = new List<int>() { 0, 1, 0, 1 };
            while (randomizedIndices.Count < 4)
            {
                int index = UnityEngine.Random.Range(0, numbers1.Count);
                randomizedIndices.Add(numbers1[index]);
                // Remove drops the first element equal to the drawn value, which may not be the
                // one at index. Both copies are equal, so the values left over are the same either
                // way.
                numbers1.Remove(numbers1[index]);
            }
            break;
            case 2:
            List<int> numbers2 = new List<int>() { 0, 1, 2, 0, 1, 2 };
            while (randomizedIndices.Count < 6)
            {
                int index = UnityEngine.Random.Range(0, numbers2.Count);
                randomizedIndices.Add(numbers2[index]);
                numbers2.Remove(numbers2[index]);
            }
            break;
            case 3:
            List<int> numbers3 = new List<int>() { 0, 1, 2, 0, 1, 2 };
            while (randomizedIndices.Count < 6)
            {
                int index = UnityEngine.Random.Range(0, numbers3.Count);
                randomizedIndices.Add(numbers3[index]);
                numbers3.Remove(numbers3[index]);
            }
            break;
            case 4:
            List<int> numbers4 = new List<int>() { 0, 1, 2, 3, 4, 5, 0, 1, 2, 3, 4, 5 };
            while (randomizedIndices.Count < 12)
            {
                int index = UnityEngine.Random.Range(0, numbers4.Count);
                randomizedIndices.Add(numbers4[index]);
                numbers4.Remove(numbers4[index]);
            }
            break;
            case 5:
            List<int> numbers5 = new List<int>() { 0, 1, 2, 3, 4, 5, 0, 1, 2, 3, 4, 5 };
            while (randomizedIndices.Count < 12)
            {
                int index = UnityEngine.Random.Range(0, numbers5.Count);
                randomizedIndices.Add(numbers5[index]);
                numbers5.Remove(numbers5[index]);
            }
            break;
            case 6:
            List<int> numbers6 = new List<int>() { 0, 1, 2, 3, 4, 5, 6, 7, 0, 1, 2, 3, 4, 5, 6, 7 };
            while (randomizedIndices.Count < 16)
            {
                int index = UnityEngine.Random.Range(0, numbers6.Count);
                randomizedIndices.Add(numbers6[index]);
                numbers6.Remove(numbers6[index]);
            }
            break;
            case 7:
            List<int> numbers7 = new List<int>() { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 0, 1, 2, 3, 4, 5, 6, 7, 8, 9 };
            while (randomizedIndices.Count < 20)
            {
                int index = UnityEngine.Random.Range(0, numbers7.Count);
                randomizedIndices.Add(numbers7[index]);
                numbers7.Remove(numbers7[index]);
            }
            break;
            case 8:
            List<int> numbers8 = new List<int>() { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14,
                                                        0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14
                                                     };
            while (randomizedIndices.Count < 30)
            {
                int index = UnityEngine.Random.Range(0, numbers8.Count);
                randomizedIndices.Add(numbers8[index]);
                numbers8.Remove(numbers8[index]);
            }
            break;
            case 9:
            List<int> numbers9 = new List<int>() { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14,
                                                        0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14
                                                     };
            while (randomizedIndices.Count < 30)
            {
                int index = UnityEngine.Random.Range(0, numbers9.Count);
                randomizedIndices.Add(numbers9[index]);
                numbers9.Remove(numbers9[index]);
            }
            break;
            case 10:
            List<int> numbers10 = new List<int>() { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16, 17,
                                                        0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16, 17
                                                     };
            while (randomizedIndices.Count < 36)
            {
                int index = UnityEngine.Random.Range(0, numbers10.Count);
                randomizedIndices.Add(numbers10[index]);
                numbers10.Remove(numbers10[index]);
            }
            break;
        }
    }

    // Sets selected sprites and randomized indices to cards respectivelly
	public void SetSpritesAndIndicesToCards()
    {
        // Cards are placed row by row, left to right, from the top-left cell, so that each grid is
        // centred on the origin. The loop counts i from 1 so that i % columns == 0 falls on the
        // last card of a row; x then goes back to the left edge and y drops one spacing.
        switch (currentLevel)
        {
            case 1:
            // Level 1 uses two columns and two rows; with a spacing of 1.7, x is -0.85 then 0.85,
            // and y is 1.7 then 0.
            float _xPos1 = -distanceBetweenCards / 2;
            float _yPos1 = distanceBetweenCards;

            for (int i = 1; i < randomizedIndices.Count + 1; i++)
            {
                // index records which face the card shows, so two cards match when they share it.
                // image keeps the face while the renderer is given the back.
                cards[i - 1].index = randomizedIndices[i - 1];
                cards[i - 1].image = selectedSprites[randomizedIndices[i - 1]];
                cards[i - 1].GetComponent<SpriteRenderer>().sprite = backImage;
                cards[i - 1].transform.position = new Vector3(_xPos1, _yPos1, 0);

                if (i % 2 == 0)
                {
                    _xPos1 = -distanceBetweenCards / 2;
                    _yPos1 -= distanceBetweenCards;
                }
                else
                {
                    _xPos1 = _xPos1 + distanceBetweenCards;
                }
            }
            break;
            case 2:
            // Level 2 uses three columns at -d, 0 and d, and two rows at d/2 and -d/2.
            float _xPos2 = -distanceBetweenCards;
            float _yPos2 = distanceBetweenCards / 2;

            for (int i = 1; i < randomizedIndices.Count + 1; i++)
            {
                cards[i - 1].index = randomizedIndices[i - 1];
                cards[i - 1].image = selectedSprites[randomizedIndices[i - 1]];
                cards[i - 1].GetComponent<SpriteRenderer>().sprite = backImage;
                cards[i - 1].transform.position = new Vector3(_xPos2, _yPos2, 0);

                if (i % 3 == 0)
                {
                    _xPos2 = -distanceBetweenCards;
                    _yPos2 -= distanceBetweenCards;
                }
                else
                {
                    _xPos2 = _xPos2 + distanceBetweenCards;
                }
            }
            break;
            case 3:
            // Level 3 uses the same two columns as level 1, but its six cards fill three rows at
            // d, 0 and -d.
            float _xPos3 = -distanceBetweenCards / 2;
            float _yPos3 = distanceBetweenCards;

            for (int i = 1; i < randomizedIndices.Count + 1; i++)
            {
                cards[i - 1].index = randomizedIndices[i - 1];
                cards[i - 1].image = selectedSprites[randomizedIndices[i - 1]];
                cards[i - 1].GetComponent<SpriteRenderer>().sprite = backImage;
                cards[i - 1].transform.position = new Vector3(_xPos3, _yPos3, 0);

                if (i % 2 == 0)
                {
                    _xPos3 = -distanceBetweenCards / 2;
                    _yPos3 -= distanceBetweenCards;
                }
                else
                {
                    _xPos3 = _xPos3 + distanceBetweenCards;
                }
            }
            break;
            case 4:
            // Level 4 uses four columns from -3d/2 to 3d/2 (-2.55 to 2.55 at a spacing of 1.7) and
            // three rows at d, 0 and -d.
            float _xPos4 = -distanceBetweenCards * 3 / 2;
            float _yPos4 = distanceBetweenCards;

            for (int i = 1; i < randomizedIndices.Count + 1; i++)
            {
                cards[i - 1].index = randomizedIndices[i - 1];
                cards[i - 1].image = selectedSprites[randomizedIndices[i - 1]];
                cards[i - 1].GetComponent<SpriteRenderer>().sprite = backImage;
                cards[i - 1].transform.position = new Vector3(_xPos4, _yPos4, 0);

                if (i % 4 == 0)
                {
                    _xPos4 = -distanceBetweenCards * 3 / 2;
                    _yPos4 -= distanceBetweenCards;
                }
                else
                {
                    _xPos4 = _xPos4 + distanceBetweenCards;
                }
            }
            break;
            case 5:
            // Level 5 uses three columns and four rows, with y stepping from 3d/2 down to -3d/2.
            float _xPos5 = -distanceBetweenCards;
            float _yPos5 = distanceBetweenCards * 3 / 2;

            for (int i = 1; i < randomizedIndices.Count + 1; i++)
            {
                cards[i - 1].index = randomizedIndices[i - 1];
                cards[i - 1].image = selectedSprites[randomizedIndices[i - 1]];
                cards[i - 1].GetComponent<SpriteRenderer>().sprite = backImage;
                cards[i - 1].transform.position = new Vector3(_xPos5, _yPos5, 0);

                if (i % 3 == 0)
                {
                    _xPos5 = -distanceBetweenCards;
                    _yPos5 -= distanceBetweenCards;
                }
                else
                {
                    _xPos5 = _xPos5 + distanceBetweenCards;
                }
            }
            break;
            case 6:
            // Level 6 is a four-by-four grid from -3d/2 to 3d/2 on both axes.
            float _xPos6 = -distanceBetweenCards * 3 / 2;
            float _yPos6 = distanceBetweenCards * 3 / 2;

            for (int i = 1; i < randomizedIndices.Count + 1; i++)
            {
                cards[i - 1].index = randomizedIndices[i - 1];
                cards[i - 1].image = selectedSprites[randomizedIndices[i - 1]];
                cards[i - 1].GetComponent<SpriteRenderer>().sprite = backImage;
                cards[i - 1].transform.position = new Vector3(_xPos6, _yPos6, 0);

                if (i % 4 == 0)
                {
                    _xPos6 = -distanceBetweenCards * 3 / 2;
                    _yPos6 -= distanceBetweenCards;
                }
                else
                {
                    _xPos6 = _xPos6 + distanceBetweenCards;
                }
            }
            break;
            case 7:
            // Level 7 uses five columns from -2d to 2d and four rows from 3d/2 to -3d/2.
            float _xPos7 = -distanceBetweenCards * 2;
            float _yPos7 = distanceBetweenCards * 3 / 2;

            for (int i = 1; i < randomizedIndices.Count + 1; i++)
            {
                cards[i - 1].index = randomizedIndices[i - 1];
                cards[i - 1].image = selectedSprites[randomizedIndices[i - 1]];
                cards[i - 1].GetComponent<SpriteRenderer>().sprite = backImage;
                cards[i - 1].transform.position = new Vector3(_xPos7, _yPos7, 0);

                if (i % 5 == 0)
                {
                    _xPos7 = -distanceBetweenCards * 2;
                    _yPos7 -= distanceBetweenCards;
                }
                else
                {
                    _xPos7 = _xPos7 + distanceBetweenCards;
                }
            }
            break;
            case 8:
            // Level 8 uses five columns and six rows, with y from 5d/2 down to -5d/2.
            float _xPos8 = -distanceBetweenCards * 2;
            float _yPos8 = distanceBetweenCards * 5 / 2;

            for (int i = 1; i < randomizedIndices.Count + 1; i++)
            {
                cards[i - 1].index = randomizedIndices[i - 1];
                cards[i - 1].image = selectedSprites[randomizedIndices[i - 1]];
                cards[i - 1].GetComponent<SpriteRenderer>().sprite = backImage;
                cards[i - 1].transform.position = new Vector3(_xPos8, _yPos8, 0);

                if (i % 5 == 0)
                {
                    _xPos8 = -distanceBetweenCards * 2;
                    _yPos8 -= distanceBetweenCards;
                }
                else
                {
                    _xPos8 = _xPos8 + distanceBetweenCards;
                }
            }
            break;
            case 9:
            // Level 9 uses six columns from -5d/2 to 5d/2 and five rows from 2d to -2d.
            float _xPos9 = -distanceBetweenCards * 5 / 2;
            float _yPos9 = distanceBetweenCards * 2;

            for (int i = 1; i < randomizedIndices.Count + 1; i++)
            {
                cards[i - 1].index = randomizedIndices[i - 1];
                cards[i - 1].image = selectedSprites[randomizedIndices[i - 1]];
                cards[i - 1].GetComponent<SpriteRenderer>().sprite = backImage;
                cards[i - 1].transform.position = new Vector3(_xPos9, _yPos9, 0);

                if (i % 6 == 0)
                {
                    _xPos9 = -distanceBetweenCards * 5 / 2;
                    _yPos9 -= distanceBetweenCards;
                }
                else
                {
                    _xPos9 = _xPos9 + distanceBetweenCards;
                }
            }
            break;
            case 10:
            // Level 10 is a six-by-six grid from -5d/2 to 5d/2 on both axes.
            float _xPos10 = -distanceBetweenCards * 5 / 2;
            float _yPos10 = distanceBetweenCards * 5 / 2;

            for (int i = 1; i < randomizedIndices.Count + 1; i++)
            {
                cards[i - 1].index = randomizedIndices[i - 1];
                cards[i - 1].image = selectedSprites[randomizedIndices[i - 1]];
                cards[i - 1].GetComponent<SpriteRenderer>().sprite = backImage;
                cards[i - 1].transform.position = new Vector3(_xPos10, _yPos10, 0);

                if (i % 6 == 0)
                {
                    _xPos10 = -distanceBetweenCards * 5 / 2;
                    _yPos10 -= distanceBetweenCards;
                }
                else
                {
                    _xPos10 = _xPos10 + distanceBetweenCards;
                }
            }
            break;
        }
    }

    // Called when player finishes game (match all cards on last level)
    public void FinishedGame()
    {
        // The popup is shown only when a panel is assigned, but the message text is always
        // written, so finishMessage must be set.
        if (finishedGamePanel != null)
            menuManager.GetComponent<MenuManager>().ShowPopUpMenu(finishedGamePanel);

        int index = UnityEngine.Random.Range(0, finishMessages.Length);
        finishMessage.text = finishMessages[index];
    }

    // Restarts the game from the first level
    public void RestartCurrentLevel()
    {
        // Returns the static state to level 1 and resets the clock to startingTime. Clearing
        // gameoverCalled lets the Timer's time-up branch fire again in the next run.
        gamePaused = false;
        pairs = 0;
        levelsPassed = -1;
        currentLevel = 1;
        clickedCards.Clear();
        Timer.instance.SetTime(startingTime);
        Timer.instance.gamePaused = false;
        Timer.instance.gameoverCalled = false;

        // Cancels any build still waiting in its coroutine, which would otherwise raise
        // currentLevel again after it has just been set to 1.
        StopAllCoroutines();

        // Enable cards
        Transform container = GameObject.Find("Cards").transform;
        // Re-enables every CardScript under the object named "Cards", undoing the Timer's time-up
        // step that disables them.
        for (int i = 0; i < container.childCount; i++)
        {
           container.GetChild(i).GetComponent<CardScript>().enabled = true;
        }

        TurnAllCardsToBack();
        SetAppropriateLevel();
        gamePaused = false;

        if (clickedCards != null)
        {
            for (int i = 0; i < clickedCards.Count; i++)
            {
                clickedCards[i].turned = false;
            }
        }

        // Reloading the active scene keeps the static fields. The new instance's Awake then sets
        // pairs and levelsPassed to zero and builds from currentLevel 1.
        var scene = SceneManager.GetActiveScene();
        SceneManager.LoadScene(scene.name);
    }

    // Turns all cards to back
    public void TurnAllCardsToBack()
    {
        // Clears each card's done and turned flags, shows the back sprite and removes any
        // rotation, so no face-up or matched state carries into the new layout.
        for (int i = 0; i < cards.Length; i++)
        {
            cards[i].GetComponent<CardScript>().done = false;
            cards[i].GetComponent<CardScript>().turned = false;
            cards[i].GetComponent<SpriteRenderer>().sprite = backImage;
            cards[i].GetComponent<Transform>().rotation = Quaternion.Euler(0, 0, 0);
        }
    }

    // Sets appropriate sprites and indices for each level
    public void SetAppropriateLevel()
    {
        // The build is deferred through a coroutine rather than run at once.
        StartCoroutine(CreatingLevelCoroutine());
    }

    // Creating level, with delayed selecting and setting sprites and randomized indices to cards
    IEnumerator CreatingLevelCoroutine()
    {
        // Returning the previous selection to the pool before drawing again keeps every sprite
        // available to the next level.
        yield return new WaitForSeconds(0.3f);

        // Add sprites to list of sprites
        listOfAllSprites.AddRange(selectedSprites);

        // Clear selected sprites
        selectedSprites.Clear();

        // Select sprites for the game
        SelectSpritesForGame();

        // Randomize indices
        RandomizeIndices();

        // Set selected sprites and randomized indices to cards
        SetSpritesAndIndicesToCards();

        // Runs after placement so that flags left over from the previous level are reset on the
        // cards as they are newly positioned.
        TurnAllCardsToBack();

        // currentLevel still equals the level being built here. Building level 1 adds no time,
        // while every later build, including each rebuild of level 10, adds timeForLevelCompleted
        // and counts one passed level.
        if (currentLevel > 1)
        {
            Timer.instance.AddTime(timeForLevelCompleted);
            levelsPassed++;
        }

        hits = 0;
        // For example, 5 pairs at 10 points each plus 2 passed levels at 50 points each shows 150.
        pointsText.text = ((pairs*pointsForPair) + (levelsPassed*pointsForCompletedLevel)).ToString();

        // Raising the level after the build makes the next call build the next level. At 10 it
        // stays at 10, so further calls rebuild level 10 with a fresh random layout.
        if (currentLevel < 10)
        {
            currentLevel += 1;
        }
    }
}
