/*
 * A garden lot that accepts a dropped tool whose type matches its ChangeLotImage.expectedToolType.
 * An accepted drop starts a coroutine that fires the tool's animation trigger and sound and waits
 * one second. It then updates the lot image and applies tool-specific effects: a shovel sets the
 * next expected tool to rake, seeds copy the plant sprites, and a reaping hook collects the
 * product.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
 
public class LotDrop : MonoBehaviour, IDropHandler
{
	private GameObject toolDragged;
	/// <summary>
	/// Cleared when a drop is accepted and set again at the end of the coroutine, so drops during
	/// the one-second animation are ignored.
	/// </summary>
	private bool canDrop = true;

	public void OnDrop(PointerEventData eventData)
	{
		if (ToolDrag.toolBeingDragged != null && ToolDrag.toolBeingDragged.GetComponent<ToolDrag>().toolType == gameObject.GetComponent<ChangeLotImage>().expectedToolType && canDrop)
		{
			canDrop = false;
			// Kept so the coroutine reads the tool that was actually dropped, not whatever the
			// static field holds a second later.
			toolDragged = ToolDrag.toolBeingDragged;
			// The string form matches the string StartCoroutine below, so a run already started
			// under this name is stopped first.
			StopCoroutine("GardeningFlowersAnimationAndChangeImage");
			StartCoroutine("GardeningFlowersAnimationAndChangeImage");
		}
	}

	private IEnumerator GardeningFlowersAnimationAndChangeImage()
	{
		switch (gameObject.GetComponent<ChangeLotImage>().expectedToolType)
		{
		case ToolType.Showel:
			transform.Find("Animation").GetComponent<Animator>().SetTrigger("shovel");
			SoundManager.Instance.PlaySound(SoundManager.Instance.shoveling);
			break;
		case ToolType.Rake:
			transform.Find("Animation").GetComponent<Animator>().SetTrigger("rake");
			SoundManager.Instance.PlaySound(SoundManager.Instance.raking);
			break;
		case ToolType.Water:
			transform.Find("Animation").GetComponent<Animator>().SetTrigger("water");
			SoundManager.Instance.PlaySound(SoundManager.Instance.watering);
			break;
		// Seeds fire an animation trigger but play no sound.
		case ToolType.Seeds:
			transform.Find("Animation").GetComponent<Animator>().SetTrigger("seed");
			break;
		case ToolType.Fertilizer:
			transform.Find("Animation").GetComponent<Animator>().SetTrigger("fertilize");
			SoundManager.Instance.PlaySound(SoundManager.Instance.fertilizing);
			break;
		case ToolType.ReapingHook:
			transform.Find("Animation").GetComponent<Animator>().SetTrigger("reap");
			SoundManager.Instance.PlaySound(SoundManager.Instance.reaping);
			break;
		}
		yield return new WaitForSeconds(1f);
		gameObject.GetComponent<ChangeLotImage>().ChangeImage();
		// After the image change, a lot still expecting the shovel is switched to expect the rake.
		if (gameObject.GetComponent<ChangeLotImage>().expectedToolType == ToolType.Showel)
		{
			gameObject.GetComponent<ChangeLotImage>().expectedToolType = ToolType.Rake;
		}
		if (toolDragged.GetComponent<ToolDrag>().toolType == ToolType.Seeds)
		{
			gameObject.GetComponent<ChangeLotImage>().fullGrownPlantSprite = toolDragged.GetComponent<Seed>().GrownPlantSprite;
			// The seed icon comes from the Image on the tool's first child.
			gameObject.GetComponent<ChangeLotImage>().fullGrownPlantSeedSprite = toolDragged.transform.GetChild(0).GetComponent<Image>().sprite;
		}
		if (toolDragged.GetComponent<ToolDrag>().toolType == ToolType.ReapingHook)
		{
			gameObject.GetComponent<ChangeLotImage>().CollectPlantProduct();
		}
		// Set back only after every step above, which re-opens the lot to drops.
		canDrop = true;
	}
}
