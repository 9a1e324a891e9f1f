/*
 * Handles taps on 3D button objects by raycasting from the main camera on press and on release. A
 * Button-tagged object shrinks while held, and the action chosen by the object's name runs only
 * when press and release hit the same object. Pause, tutorial and final popups are toggled through
 * holders found in InitializeGame. Buttons are disabled by moving them to the Ignore Raycast
 * layer. The score lives in a static field so it survives scene reloads until reset, and a
 * coroutine started in Start checks whether a web request succeeds.
 */
using System.Collections;

using System.Collections.Generic;

using UnityEngine;



public class ButtonsScript : MonoBehaviour

{

	public GameObject mouseDownObject;

	public GameObject mouseUpObject;

	public string nextScene = "game";



	public GameObject tutorialHolder;

	public GameObject pauseHolder;

	public GameObject finalPopUpHolder;



	/// <summary>
	/// Static, so it outlives the instance and scene loads. RestartGame, ExitGame and OnDestroy
	/// reset it to zero.
	/// </summary>
	public static int playerScore = 0;



	public int coins = 0;

	public bool canPlay;



	private static ButtonsScript instance = null;



	public  bool internetOK = false;

	public  bool internetCheckDone = false;



	/// <summary>
	/// Finds the first ButtonsScript in the scene on demand and caches it. It returns null if the
	/// scene has none.
	/// </summary>
	public  static ButtonsScript Instance

	{

		get

		{

			if (instance == null)

			{

				instance = FindObjectOfType(typeof(ButtonsScript)) as ButtonsScript;

			}

			return instance;

		}

	}



	void Start()

	{

		Screen.sleepTimeout = SleepTimeout.NeverSleep;

		StartCoroutine(CheckForInternetConnection());

	}



	public void Update()

	{

		if (Input.GetMouseButtonDown(0))

		{

			// Kept so the release branch can restore this object's scale and check that the
			// release lands on the same object.
			mouseDownObject = RaycastFunction(Input.mousePosition);

			if (mouseDownObject != null)

			{

				if (mouseDownObject.tag == "Button")

				{

					AnimateButton(mouseDownObject, 1);

				}

			}



			Debug.Log(Input.mousePosition);

			if (mouseDownObject == null)

			{

				Debug.Log("null");

			}

			else

			{

				Debug.Log(mouseDownObject.name);

			}

		}



		if (Input.GetMouseButtonUp(0))

		{

			// Scale is restored on the pressed object even when the release lands elsewhere, so
			// 1.0 goes to 0.9 and back to 1.0.
			if (mouseDownObject != null)

			{

				if (mouseDownObject.tag == "Button")

				{

					AnimateButton(mouseDownObject, 2);

				}

			}



			mouseUpObject = RaycastFunction(Input.mousePosition);

			if (mouseUpObject != null)

			{

				// A click counts only when press and release hit the same object. The object's
				// name picks the action.
				if (mouseUpObject == mouseDownObject)

				{

					switch (mouseUpObject.name)

					{

						case "PlayButton":

							StartCoroutine(StartGame());

							break;

						case "ExitButton":

							Application.Quit();

							break;

						case "SettingsButton":

							break;

						case "CoinsButton":

							ShowCoinsScreen();

							break;

						case "LeaderboardButton":

							break;

						case "BackButtonSettingsFrame":

							break;

						case "BackButtonShopFrame":

							break;

						case "OnTextTop":

							break;

						case "OffTextTop":

							break;

						case "OnTextBottom":

							break;

						case "OffTextBottom":

							break;

						case "PauseScreenButton":

							ShowPauseScreen();

							break;

						case "ResumeGameButton":

							HidePauseScreen();

							HideTutorial();

							break;

						case "RestartGameButton":

							RestartGame(true);

							break;

						case "RestartGamePauseButton":

							RestartGame(false);

							break;

						case "MainMenuButton":

							ExitGame(false);

							break;

						case "HomeScreenButton":

							ExitGame(true);

							break;

						case "TutorialScreenButton":

							break;

						case "TutorialContinueButton":

							HideTutorial();

							break;

						case "TutorialBackButton":

							ExitGame(false);

							break;

						case "WatchVideoButton":

							break;

					}

				}

			}

		}

	}



	public GameObject RaycastFunction(Vector3 v)

	{

		Ray ray = Camera.main.ScreenPointToRay(v);

		RaycastHit hit;



		// Hits only 3D colliders within 500 units. Default raycasts skip the Ignore Raycast layer,
		// which is how PauseGame and ShowFinal disable buttons.
		if (Physics.Raycast(ray, out hit, 500))

		{

			return hit.transform.gameObject;

		}

		else return null;

	}



	private void AnimateButton(GameObject button, int OnOff)

	{

		// A value of 1 shrinks the button to 90%. Any other value divides by 0.9, undoing one
		// shrink.
		if (OnOff == 1)

		{

			button.transform.localScale *= 0.9f;

		}

		else

		{

			button.transform.localScale /= 0.9f;

		}

	}



	private void ShowCoinsScreen()

	{

	}



	private void RestartGame(bool showInterstitial)

	{

		playerScore = 0;

		nextScene = "game";

		Application.LoadLevel(Application.loadedLevelName);

	}



	private void ExitGame(bool showInterstitial)

	{

		playerScore = 0;

		nextScene = "main";

		MiniGameManager.Instance.ExitMiniGame();

	}



	private void PauseGame()

	{

		canPlay = false;

		// FindGameObjectsWithTag returns only active objects. Because ShowPauseScreen calls this
		// before activating pauseHolder, buttons under that still-inactive holder keep their
		// layer.
		GameObject[] buttonsGO = GameObject.FindGameObjectsWithTag("Button");

		foreach (GameObject b in buttonsGO)

		{

			b.layer = LayerMask.NameToLayer("Ignore Raycast");

		}

	}



	private void ResumeGame()

	{

		canPlay = true;

		GameObject[] buttonsGO = GameObject.FindGameObjectsWithTag("Button");

		foreach (GameObject b in buttonsGO)

		{

			// Every active Button-tagged object goes to Default, whatever layer it had before.
			b.layer = LayerMask.NameToLayer("Default");

		}

	}



	IEnumerator StartGame()

	{

		yield return null;

		nextScene = "main";

		Application.LoadLevel("ClimbTheTower");

	}



	public IEnumerator InitializeGame()

	{

		tutorialHolder = GameObject.Find("TutorialHolder");

		pauseHolder = GameObject.Find("PausePopUpHolder");

		finalPopUpHolder = GameObject.Find("FinalPopUpHolder");

		// The holders must be found first, since both hide calls use them. The hide calls also run
		// ResumeGame, putting active buttons on Default.
		HidePauseScreen();

		HideTutorial();



		Animation loadingGateAnimation = Camera.main.transform.Find("LoadingGateHolder/AnimationHolder").GetComponent<Animation>();

		loadingGateAnimation.Play("LoadingGateOpen");



		bool tutorialWatched = PlayerPrefs.HasKey("WatchedTutorial");



		// Waits for the gate-opening clip to finish. canPlay is then set only if the
		// WatchedTutorial key exists; otherwise it keeps its value.
		yield return new WaitForSeconds(loadingGateAnimation["LoadingGateOpen"].clip.length);



		if (tutorialWatched == true)

		{

			canPlay = true;

		}

	}



	private void HideTutorial()

	{

		ResumeGame();

		tutorialHolder.SetActive(false);

	}



	private void ShowPauseScreen()

	{

		PauseGame();

		pauseHolder.SetActive(true);

	}



	private void HidePauseScreen()

	{

		ResumeGame();

		pauseHolder.SetActive(false);

	}



	public void ShowFinal()

	{

		canPlay = false;

		GameObject[] buttonsGO = GameObject.FindGameObjectsWithTag("Button");

		foreach (GameObject b in buttonsGO)

		{

			// These three stay raycastable so the final popup can still restart or leave. All
			// other active buttons are disabled.
			if (b.name != "RestartGameButton" && b.name != "HomeScreenButton" && b.name != "MainMenuButton")

			{

				b.layer = LayerMask.NameToLayer("Ignore Raycast");

			}

		}

		finalPopUpHolder.SetActive(true);

		finalPopUpHolder.transform.Find("AnimationHolder/BlackPopUp/ScoreText").gameObject.GetComponent<TextMesh>().text = playerScore.ToString();

	}



	public void AddScore(int score)

	{

		playerScore += score;

	}



	public void AddCoins(int value)

	{

		coins += value;

	}



	public IEnumerator CheckForInternetConnection()

	{

		WWW www = new WWW("https://www.google.com");



		yield return www;



		// A non-empty error means the request failed. internetCheckDone is set on both paths, so
		// callers can tell a finished check from one still running.
		if (!string.IsNullOrEmpty(www.error))

		{

			//// OFF-LINE

			internetOK = false;

			internetCheckDone = true;

		}

		else

		{

			//// ON-LINE

			internetOK = true;

			internetCheckDone = true;

		}

	}



	void OnDestroy()

	{

		// Clears the static score so it does not carry into a later scene with a new instance.
		playerScore = 0;

	}

}
