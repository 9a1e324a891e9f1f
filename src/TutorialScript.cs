/*
 * Steps a tutorial Animator through set trigger lists, and fires hint triggers for flower-shop
 * parts that are still missing.
 */
using UnityEngine;

public class TutorialScript : MonoBehaviour {

	/// <summary>
	/// PlayAnimation plays these triggers in order for cleaning levels, and the next array serves
	/// flower levels.
	/// </summary>
	public string[] animationTriggersCleaningGarden;
	public string[] animationTriggersGardeningFlowers;
	/// <summary>
	/// One index is shared by both lists. It advances with each trigger played and is reset only in
	/// Awake.
	/// </summary>
	private int currentTriggerIndex;
	private Animator anim;

	private void Awake()
	{
		currentTriggerIndex = 0;
		anim = GetComponent<Animator> ();
	}

	public void PlayAnimation(LevelType levelType)
	{
		
		Debug.Log ("PLAY TUT ANIMATION");
		switch (levelType) {
		case LevelType.CleaningGarden:
			// Once the index passes the end of the list, further calls do nothing.
			if (animationTriggersCleaningGarden.Length > currentTriggerIndex)
				anim.SetTrigger (animationTriggersCleaningGarden [currentTriggerIndex++]);
			break;
		case LevelType.GardeningFlowers:
			if (animationTriggersGardeningFlowers.Length > currentTriggerIndex)
				anim.SetTrigger (animationTriggersGardeningFlowers [currentTriggerIndex++]);
			break;
		default:
			
			break;
		}
	}

	/// <summary>
	/// Checks the Type1 canvas, flowers and ribbon, and each inactive part fires its own trigger on
	/// the tutorial animator, so several triggers can fire in one call. The paths are looked up
	/// from the object named Canvas on every call.
	/// </summary>
	public void FSCheckMissing()
	{
		if (!GameObject.Find ("Canvas").transform.Find ("FlowerShop/AnimationHolder/Body/Made/Type1/Canvas").gameObject.activeSelf)
		{
			GameObject.Find ("Canvas").transform.Find ("FlowerShop/AnimationHolder/Body/Tutorial").GetComponent<Animator>().SetTrigger ("canvas");
		}

		if (!GameObject.Find ("Canvas").transform.Find ("FlowerShop/AnimationHolder/Body/Made/Type1/Flowers").gameObject.activeSelf)
		{
			GameObject.Find ("Canvas").transform.Find ("FlowerShop/AnimationHolder/Body/Tutorial").GetComponent<Animator>().SetTrigger ("flowers");
		}

		if (!GameObject.Find ("Canvas").transform.Find ("FlowerShop/AnimationHolder/Body/Made/Type1/Ribbon").gameObject.activeSelf)
		{
			GameObject.Find ("Canvas").transform.Find ("FlowerShop/AnimationHolder/Body/Tutorial").GetComponent<Animator>().SetTrigger ("ribbon");
		}



	}

	public void PlayAnimation(string trigger)
	{
		this.anim.SetTrigger (trigger);
	}

	public void StopAnimation()
	{
		// The drag handlers call this when the player starts using a tool or trash.
		this.anim.SetTrigger ("none");
	}

}
