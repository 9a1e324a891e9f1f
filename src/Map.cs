/*
 * Sets each map level button's lock state and sprites from the progress in GlobalVariables. Both
 * methods walk the children of the Levels object under the Canvas, where child i - 1 is level i.
 * RefreshMap locks levels missing from unlockedLevels and gives them lockedSprite. Unlocked levels
 * get the next-to-play or played sprite, and finished ones swap children 0 and 1 for child 2.
 * UnLockMap does the same for every level with no lock check.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class Map : MonoBehaviour
{
	public Sprite lockedSprite;
	public Sprite nextToPlaySprite;
	public Sprite playedSprite;

	public static Map instance;

	private void Start()
	{
		// The map is refreshed before the static instance is set.
		RefreshMap();
		instance = this;
	}

	public void UnLockMap()
	{
		Transform levels = GameObject.Find("Canvas").transform.Find("MapMenu/AnimationHolder/Body/Scroll View/Viewport/Map/Levels");
		// i runs from 1 to the child count, so 10 children means levels 1 to 10 at GetChild(0) to
		// GetChild(9).
		for (int i = 1; i <= levels.childCount; i++)
		{
			levels.GetChild(i - 1).GetComponent<LevelOnMapScript>().locked = false;
			if (GlobalVariables.nextToPlay == i)
			{
				levels.GetChild(i - 1).GetChild(1).GetComponent<Image>().sprite = nextToPlaySprite;
			}
			else
			{
				levels.GetChild(i - 1).GetChild(1).GetComponent<Image>().sprite = playedSprite;
			}
			if (GlobalVariables.finishedLevels.Contains(i))
			{
				levels.GetChild(i - 1).GetChild(0).gameObject.SetActive(false);
				levels.GetChild(i - 1).GetChild(1).gameObject.SetActive(false);
				levels.GetChild(i - 1).GetChild(2).gameObject.SetActive(true);
			}
		}
	}

	public void RefreshMap()
	{
		Transform levels = GameObject.Find("Canvas").transform.Find("MapMenu/AnimationHolder/Body/Scroll View/Viewport/Map/Levels");
		for (int i = 1; i <= levels.childCount; i++)
		{
			// Example: with unlockedLevels {1, 2}, level 3 gets lockedSprite, is marked locked,
			// and skips the sprite and finished handling.
			if (!GlobalVariables.unlockedLevels.Contains(i))
			{
				levels.GetChild(i - 1).GetChild(1).GetComponent<Image>().sprite = lockedSprite;
				levels.GetChild(i - 1).GetComponent<LevelOnMapScript>().locked = true;
				continue;
			}
			levels.GetChild(i - 1).GetComponent<LevelOnMapScript>().locked = false;
			if (GlobalVariables.nextToPlay == i)
			{
				levels.GetChild(i - 1).GetChild(1).GetComponent<Image>().sprite = nextToPlaySprite;
			}
			else
			{
				levels.GetChild(i - 1).GetChild(1).GetComponent<Image>().sprite = playedSprite;
			}
			if (GlobalVariables.finishedLevels.Contains(i))
			{
				levels.GetChild(i - 1).GetChild(0).gameObject.SetActive(false);
				levels.GetChild(i - 1).GetChild(1).gameObject.SetActive(false);
				levels.GetChild(i - 1).GetChild(2).gameObject.SetActive(true);
			}
		}
	}
}
