/*
 * Counts the game clock down from MemoryGameManager.startingTime and shows it as minutes:seconds
 * in the attached Text. Update takes one second off each time a counter draining at 100 per second
 * of frame time runs out, and turns the text red in the last five seconds. Once minutes drops
 * below zero, it disables every card and opens the time-up popup a single time. MemoryGameManager
 * starts the clock, adds time per level and resets it.
 */
using UnityEngine;
using UnityEngine.UI;

public class Timer : MonoBehaviour
{
    public float seconds = 20f;
    public Text timer;
    public int minutes;
    float miliseconds;

    string secondsString;
    string milisecondsString;

    public bool gameoverCalled;
    public bool gamePaused;

    public static Timer instance;

    void Awake()
    {
        timer = GetComponent<Text>();
        gameoverCalled = false;
        // Stays paused until MemoryGameManager.StartGame clears this flag.
        gamePaused = true;
        seconds = MemoryGameManager.startingTime % 60f;
        minutes = (int)MemoryGameManager.startingTime / 60;
        timer.text = minutes.ToString() + ":" + seconds.ToString("00");
        instance = this;
    }

    public void AddTime(float sec)
    {
        // Converts the clock back to total seconds first; for example, 16:40 plus 30 gives 1030,
        // which shows as 17:10.
        SetTime(minutes * 60 + seconds + sec);
    }

    public void SetTime(float sec)
    {
        seconds = sec % 60f;
        // The cast applies before the division, so this is integer division on the whole seconds.
        minutes = (int)sec / 60;
    }
    
    void Update()
    {
        if (!gamePaused)
        {
            // The counter starts at zero, so the first running frame takes a second off straight
            // away.
            if (miliseconds <= 0)
            {
                // Borrows from minutes, so 1:00 becomes 0:59, and 0:00 becomes -1:59, which the
                // display branch below treats as time up.
                if (seconds <= 0)
                {
                    minutes--;
                    seconds = 59;
                }
                else if (seconds >= 0)
                {
                    seconds--;
                }

                miliseconds = 100;
            }

            miliseconds -= Time.deltaTime * 100;

            if (seconds < 10)
            {
                secondsString = "0" + seconds.ToString();
            }
            else
            {
                secondsString = seconds.ToString();
            }

            // Only the RGB channels are replaced, so the text keeps its alpha; it turns red below
            // 0:05.
            if (seconds < 5 && minutes < 1)
            {
                Color newColor = GetComponent<Text>().color;
                newColor.r = 1f;
                newColor.g = 0f;
                newColor.b = 0f;
                GetComponent<Text>().color = newColor;
            }
            else
            {
                Color newColor = GetComponent<Text>().color;
                newColor.r = 1f;
                newColor.g = 1f;
                newColor.b = 1f;
                GetComponent<Text>().color = newColor;
            }

            if (miliseconds < 10)
            {
                int milisecondsInt = (int)miliseconds;
                milisecondsString = "0" + milisecondsInt.ToString();
            }
            else
            {
                int milisecondsInt = (int)miliseconds;
                milisecondsString = milisecondsInt.ToString();
            }

            if (minutes >= 0)
            {
                timer.text = minutes.ToString() + ":" + secondsString;
            }
            else
            {
                timer.text = "0:00";
                
                // gameoverCalled keeps the popup and card disabling to a single run until a
                // restart clears it.
                if (!gameoverCalled)
                {
                    gameoverCalled = true;
                    // Disable cards
                    Transform container = GameObject.Find("Cards").transform;
                    for (int i = 0; i < container.childCount; i++)
                    {
                       container.GetChild(i).GetComponent<CardScript>().enabled = false;
                    }

                    // Game over
                    MemoryGameManager.gamePaused = true;
                    GameObject.Find("Canvas").GetComponent<MenuManager>().ShowPopUpMenu(GameObject.Find("Canvas").transform.Find("PopUps/PopUpTimeUp").gameObject);
                }
            }
        }
    }
}
