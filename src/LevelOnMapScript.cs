/*
 * A level button on the map. A click plays the button sound and, if the level is unlocked,
 * LoadLevel stores the level number, type and map position on GameManager. It then puts the target
 * scene name in GlobalVariables.SceneToLoad and loads TransitionScene. A locked level may open a
 * mini pop-up instead.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelOnMapScript : MonoBehaviour, IPointerClickHandler
{
	public int levelToLoad;
	public LevelType levelType;
	public bool locked;
	public int mapLevelNumber;

	public void LoadLevel()
	{
		GameManager.instance.levelNumber = levelToLoad;
		GameManager.instance.levelType = levelType;
		GameManager.instance.mapLevelNumber = mapLevelNumber;
		GlobalVariables.levelLoad = true;
		// The two garden types append the number, so levelToLoad 2 gives "CleaningGarden2"; the
		// other two use fixed names, and any other LevelType loads no scene.
		switch (levelType)
		{
		case LevelType.CleaningGarden:
			GlobalVariables.SceneToLoad = "CleaningGarden" + levelToLoad.ToString();
			GlobalVariables.showBackInterstitial = false;
			GlobalVariables.showCheckInterstitial = false;
			SceneManager.LoadScene("TransitionScene");
			break;
		case LevelType.GardenDecoration:
			GlobalVariables.SceneToLoad = "GardenDecoration" + levelToLoad.ToString();
			GlobalVariables.showBackInterstitial = false;
			GlobalVariables.showCheckInterstitial = false;
			SceneManager.LoadScene("TransitionScene");
			break;
		case LevelType.GardeningFlowers:
			GlobalVariables.SceneToLoad = "GardeningFlowers";
			GlobalVariables.showBackInterstitial = false;
			GlobalVariables.showCheckInterstitial = false;
			SceneManager.LoadScene("TransitionScene");
			break;
		case LevelType.FlowerShop:
			GlobalVariables.SceneToLoad = "FlowerShop";
			GlobalVariables.showBackInterstitial = false;
			GlobalVariables.showCheckInterstitial = false;
			SceneManager.LoadScene("TransitionScene");
			break;
		}
	}

	public void ShowMiniPopUp()
	{
		// Pop-ups are picked by position under the grandparent's MiniPopUps, so mapLevelNumber 5
		// opens child 4.
		transform.parent.parent.Find("MiniPopUps").GetChild(mapLevelNumber - 1).gameObject.SetActive(true);
	}

	public void OnPointerClick(PointerEventData eventData)
	{
		SoundManager.Instance.PlaySound(SoundManager.Instance.buttonClick);
		if (!locked)
		{
			LoadLevel();
		}
		else if (GlobalVariables.lastFinished == mapLevelNumber - 1 && mapLevelNumber - 1 > 3)
		{
			// The pop-up shows only for the level right after lastFinished, and only past map
			// level 4: lastFinished 4 with level 5 shows it, lastFinished 3 with level 4 does not.
			ShowMiniPopUp();
		}
	}
}
