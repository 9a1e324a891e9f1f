/*
 * Runs the shared frame of a mini game scene. It sets screen orientation from the scene name,
 * shows a first-run tutorial or a tap-to-start prompt, and opens and closes popups under the
 * scene's Canvas by path. Play time accumulates in a static counter that stops while the app is
 * paused. Earned money sits in a static field until saved. ExitMiniGame ends the session and loads
 * a loading scene after a fixed delay.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MiniGameManager : MonoBehaviour
{
	private static MiniGameManager instance = null;
	/// <summary>
	/// Static, so seconds from every measured session add up across scene loads.
	/// </summary>
	private static int totalSeconds = 0;
	private DateTime beginTime;
	private DateTime stopTime;
	private static int money = 0;
	private bool measuring = false;
	private bool statusOnPause = false;
	[HideInInspector]
	public bool canPlay = false;
	public static bool orientationIsLandscape;

	/// <summary>
	/// Static. Set once the tutorial has been shown, cleared in LoadMainScene, and restored in
	/// Start from the FoodCollectingTut preference.
	/// </summary>
	private static bool opened=false;
	private bool tapped;

	public static MiniGameManager Instance
	{
		get
		{
			if (instance == null)
			{
				instance = FindObjectOfType(typeof(MiniGameManager)) as MiniGameManager;
			}
			return instance;
		}
	}
		
	void Awake()
	{
		// Scenes not listed keep the current orientation and the previous static
		// orientationIsLandscape value.
		switch (Application.loadedLevelName)
		{
			case "BasketballGameScene":
				Screen.orientation = ScreenOrientation.Portrait;
				orientationIsLandscape = false;
				break;
			case "ElevatorsGameScene":
				Screen.orientation = ScreenOrientation.Portrait;
				orientationIsLandscape = false;
				break;
			case "FruitGameScene":
				Screen.orientation = ScreenOrientation.Portrait;
				orientationIsLandscape = false;
				break;
			case "OwlGameScene":
				Screen.orientation = ScreenOrientation.Portrait;
				orientationIsLandscape = false;
				break;
			case "PlanetHopGameScene":
				Screen.orientation = ScreenOrientation.Portrait;
				orientationIsLandscape = false;
				break;
			case "ClimbTheTower":
				Screen.orientation = ScreenOrientation.Portrait;
				orientationIsLandscape = false;
				break;
			case "StickHero":
				Screen.orientation = ScreenOrientation.Portrait;
				orientationIsLandscape = false;
				break;
			case "FeedTheAnimal":
				Screen.orientation = ScreenOrientation.LandscapeLeft;
				orientationIsLandscape = true;
				break;
			case "WhackAMole":
				Screen.orientation = ScreenOrientation.Portrait;
				orientationIsLandscape = false;
				break;
			case "AnimalEvade":
				Screen.orientation = ScreenOrientation.Portrait;
				orientationIsLandscape = false;
				break;
			case "JumpThePenguinGameScreen":
				Screen.orientation = ScreenOrientation.LandscapeLeft;
				orientationIsLandscape = true;
				break;
			case "MemoryGame":
				Screen.orientation = ScreenOrientation.Portrait;
				orientationIsLandscape = false;
				break;
		}
		Transform canvasTransform = GameObject.Find("Canvas").transform;

		// When landscape is requested but the camera still reports a portrait aspect, the ratio is
		// inverted, so 0.5625 becomes about 1.778.
		if (Screen.orientation == ScreenOrientation.LandscapeLeft && Camera.main.aspect < 1f)
		{
			Camera.main.aspect = 1f / Camera.main.aspect;
		}
	}

	private void Start()
	{
		tapped = false;
		// Once the preference is 1, the tutorial never shows again, even after LoadMainScene
		// clears opened.
		if (PlayerPrefs.HasKey("FoodCollectingTut") == true)
			if (PlayerPrefs.GetInt("FoodCollectingTut") == 1)
				opened = true;

		if (!opened)
		{
			Transform blackCanvasHolder = GameObject.Find("Canvas").transform.Find("GameLoadingHolderInMiniGames/AnimationHolder");
			blackCanvasHolder.GetComponent<Animator>().Play("LoadingGameplayDeparting");	
			opened=true;
			PlayerPrefs.SetInt("FoodCollectingTut",1);
			GameObject.Find("Canvas").transform.Find("PopUpTutorial").gameObject.SetActive(true);
			// The Open animation plays now and again after half a second.
			Invoke("OpenTutorial",0.5f);
			GameObject.Find("Canvas").transform.Find("PopUpTutorial").GetComponent<Animator>().Play("Open");
		}
		else
		{
			// Returning players skip the tutorial: the loading cover is hidden, the tap prompt is
			// shown and play is enabled at once.
			GameObject blackScreenHolder = GameObject.Find("Canvas").transform.Find("GameLoadingHolderInMiniGames").gameObject;
			GameObject tutorialHolder = GameObject.Find("Canvas/PopUps").transform.Find("TapScreenToStart").gameObject;

			blackScreenHolder.SetActive(false);
			tutorialHolder.SetActive(true);				
			canPlay=true;
		}

	}
	private void OpenTutorial()
	{
		GameObject.Find("Canvas").transform.Find("PopUpTutorial").GetComponent<Animator>().Play("Open");
	}
	public void FinalScore()
	{
		Transform finalScoreHolderTransform = GameObject.Find("Canvas").transform.Find("PopUps/PopUpGameOverPortrait/AnimationHolder/Body/BodyContent");
		Transform timer = GameObject.Find("Canvas").transform.Find("UI/TimerLifeBg/InterfaceBg");
	}

	public void StartMeasureTime()
	{
		measuring = true;
		beginTime = DateTime.Now;
	}

	public void StopMeasureTime()
	{
		// The guard stops a second call from adding time twice. The fraction is truncated, so 12.8
		// seconds adds 12.
		if (measuring == true)
		{
			measuring = false;
			stopTime = DateTime.Now;
			totalSeconds += (int)(stopTime - beginTime).TotalSeconds;
		}
	}

	public void AddMoney(int amount)
	{
		money += amount;
	}

	public void SetMoney(int amount)
	{
		money = amount;
	}

	public void IncreaseMoney()
	{
		// Saves PlayerPrefs, then clears the pending static amount.
		PlayerPrefs.Save();
		money = 0;
	}

	void OnApplicationPause(bool status)
	{
		if (status == true)
		{
			// Remembers whether timing was running so resuming restarts it only then. Time spent
			// paused is not counted.
			statusOnPause = measuring;
			StopMeasureTime();
		}
		else
		{
			if (statusOnPause == true)
			{
				StartMeasureTime();
			}
		}
	}

	public void ExitMiniGame()
	{
		// WaitForSeconds uses scaled time, so timeScale must be 1 before LoadMainScene or a
		// timeScale of 0 would stall the load.
		Time.timeScale = 1f;
		StopMeasureTime();
		PlayerPrefs.Save();
		StartCoroutine(LoadMainScene());
	}

	private IEnumerator LoadMainScene()
	{
		// Clearing opened lets Start decide again from PlayerPrefs in the next mini game.
		opened=false;
		GameObject blackCanvasHolder = GameObject.Find("Canvas").transform.Find("GameLoadingHolderInMiniGames").gameObject;
		blackCanvasHolder.SetActive(true);
		GameObject blackCanvasMove = GameObject.Find("Canvas/GameLoadingHolderInMiniGames/AnimationHolder");
		blackCanvasMove.GetComponent<Animator>().Play("LoadingGameplayArriving");

		// Gives the arriving cover animation two seconds before the level loads.
		yield return new WaitForSeconds(2f);
		Application.LoadLevel("LoadingAfterMiniGame");

	}

	public void CloseTutorial()
	{
		GameObject.Find("Canvas").transform.Find("PopUpTutorial").GetComponent<Animator>().Play("MainMenuClosed");
		// The popup's buttons are made non-interactable so it cannot be tapped again during the
		// 0.9 s close, after which DisableTutorial deactivates it.
		GameObject.Find("Canvas").transform.Find("PopUpTutorial/AnimationHolder/Body/ButtonsHolder/ButtonClose").GetComponent<Button>().interactable=false;
		GameObject.Find("Canvas").transform.Find("PopUpTutorial/AnimationHolder/Body").GetComponent<Button>().interactable=false;
		Invoke("DisableTutorial", 0.9f);
	}

	public void DisableTutorial()
	{
		GameObject.Find("Canvas").transform.Find("PopUpTutorial").gameObject.SetActive(false);
	}

	public void ShowNoInappPopup()
	{
		GameObject.Find("Canvas").transform.Find("PopUpNoInapp").gameObject.SetActive(true);
		GameObject.Find("Canvas").transform.Find("PopUpNoInapp").GetComponent<Animator>().Play("Open");
	}

	public void CloseNoInappPopup()
	{
		GameObject.Find("Canvas").transform.Find("PopUpNoInapp").GetComponent<Animator>().Play("MainMenuClosed");
		Invoke("DisableNoInappPopup", 0.9f);
	}

	public void DisableNoInappPopup()
	{
		GameObject.Find("Canvas").transform.Find("PopUpNoInapp").gameObject.SetActive(false);
	}

	public void ShowNoWatchVideoPopup()
	{
		// Uses the PopUpNoInapp object, so this shows the same popup as ShowNoInappPopup.
		GameObject.Find("Canvas").transform.Find("PopUpNoInapp").gameObject.SetActive(true);
		GameObject.Find("Canvas").transform.Find("PopUpNoInapp").GetComponent<Animator>().Play("Open");

	}

	public void CloseNoWatchVideoPopup()
	{
		GameObject.Find("Canvas").transform.Find("PopUpNoInapp").GetComponent<Animator>().Play("MainMenuClosed");
		Invoke("DisableNoInappPopup", 0.9f);
	}

	public void DisableNoWatchVideoPopup()
	{
		GameObject.Find("Canvas").transform.Find("PopUpNoInapp").gameObject.SetActive(false);
	}

	public void TapScreenToStart()
	{
		// tapped makes this run once per scene. StartGame goes to the main camera's object, and
		// DontRequireReceiver avoids an error when nothing handles it.
		if (tapped == false)
		{
			canPlay = true;
			Camera.main.SendMessage("StartGame", SendMessageOptions.DontRequireReceiver);
			Debug.Log("Start Game message sent");
			tapped = true;
			GameObject.Find("Canvas/PopUps").transform.Find("TapScreenToStart").gameObject.SetActive(false);
		}
	}

	public void WatchVideoAvailability(bool status)
	{
		if (status == true)
		{
			Transform canvasTransform = GameObject.Find("Canvas").transform;
			// An already visible holder needs nothing. A false status shows the no-video popup
			// instead.
			if (canvasTransform.Find("PopUps/PopUpGameOverPortrait/AnimationHolder/Body/BodyContent/WatchVideoHolder").gameObject.activeSelf == true)
			{
				return;
			}
			else
			{
				canvasTransform.Find("PopUps/PopUpGameOverPortrait/AnimationHolder/Body/BodyContent/WatchVideoHolder").gameObject.SetActive(true);
			}
		}
		else
		{
			ShowNoWatchVideoPopup();
		}
	}

	public void DoubleMoney()
	{
		Transform finalScoreHolderTransform = GameObject.Find("Canvas").transform.Find("PopUps/PopUpGameOverPortrait/AnimationHolder/Body/BodyContent");
		// int.Parse throws if the slot text is not a whole number.
		int currentEarned = int.Parse(finalScoreHolderTransform.Find("CoinsFinalSlot/CoinsFinalSlotText").GetComponent<Text>().text);
		Debug.Log("current earned money: " + currentEarned + ", trenutno u money: " + money);

		SetMoney(currentEarned);
		IncreaseMoney();
		// Only the label is doubled, so 15 becomes 30, while money was set to 15 and then zeroed
		// by IncreaseMoney. Hiding WatchVideoHolder prevents a second doubling.
		finalScoreHolderTransform.Find("CoinsFinalSlot/CoinsFinalSlotText").GetComponent<Text>().text = (currentEarned * 2).ToString();
		finalScoreHolderTransform.Find("WatchVideoHolder").gameObject.SetActive(false);
	}
		
}
