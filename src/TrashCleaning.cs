/*
 * Cleans a trash item when the pointer of a dragged tool enters it. The tool type picks the trash
 * kind it may clean, an animation trigger and a sound. On a match the item fades in steps, while
 * dirt instead shows a foam object and finishes on a timer. Each completed cleaning is reported to
 * GameManager. The item gets this event only because ToolDrag has turned off the tool's raycast
 * blocking.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System.Text.RegularExpressions;

public class TrashCleaning : MonoBehaviour, IPointerEnterHandler {

	public void OnPointerEnter(PointerEventData eventData)
	{
		Animator anim = null;
		Animator clippedAnim =null;
		AudioSource sound = null;
		
		if (ToolDrag.toolBeingDragged != null) {
			anim = ToolDrag.toolBeingDragged.GetComponent<Animator> ();
		}
		string animString = string.Empty;
		if (ToolDrag.toolBeingDragged != null)
		{
			TrashType currentTrash = TrashType.DraggableTrash;
			switch (ToolDrag.toolBeingDragged.GetComponent<ToolDrag> ().toolType) 
			{
			case ToolType.Broom:
				currentTrash = TrashType.Broomable;
				animString = "broom";
				sound = SoundManager.Instance.brooming;
				break;
			case ToolType.Rake:
				currentTrash = TrashType.Rakeable;
				animString = "rake";
				sound = SoundManager.Instance.raking;
				break;
			case ToolType.Clippers:
				currentTrash = TrashType.Clippable;
				animString = "clip";
				sound = SoundManager.Instance.clipping;
				break;
			case ToolType.CleaningLiquid:
				currentTrash = TrashType.Dirt;
				animString = "spray";
				sound = SoundManager.Instance.spraying;
				break;
			case ToolType.Duster:
				currentTrash = TrashType.Dustable;
				// The duster has no sound, and PlaySound skips a null source.
				animString = "dust";
				break;
			case ToolType.Sponge:
				currentTrash = TrashType.Foam;
				animString = "wipe";
				sound = SoundManager.Instance.wiping;
				break;
			default:
				break;	
			}

			if (currentTrash == gameObject.GetComponent<TrashDrag> ().trashType) {
				SoundManager.Instance.PlaySound (sound);
				if (currentTrash != TrashType.Dirt) {
					if (currentTrash == TrashType.Clippable) {
						clippedAnim = gameObject.GetComponent<Animator> ();


						if (anim != null)
							clippedAnim.SetTrigger ("clipped" + Regex.Match (UnityEngine.SceneManagement.SceneManager.GetActiveScene ().name, @"\d+").Value);

					

						// The coroutine runs on GameManager, so it still completes if the pointer
						// leaves or the item is removed. Only the first clip, while the item's
						// animator is still in "New State", is reported.
						GameManager.instance.StartCoroutine (ToolDrag.DisableClippingForSeconds (0.5f));
						if (clippedAnim.GetCurrentAnimatorStateInfo (0).IsName ("New State"))
							GameManager.instance.RegisterAction (ToolType.Clippers);
						gameObject.transform.parent.Find(gameObject.name + "HighLight").gameObject.SetActive (false);


					}
						
					// Color is a struct, so the edited copies must be written back below. Each
					// pass takes 0.35 from the item's alpha and 0.2 from its highlight's. Starting
					// at 1, the item goes to 0.65, then 0.30, then -0.05, and is removed on the
					// third pass.
					Color imageColor = gameObject.GetComponent<Image> ().color;
					Color highLightColor = gameObject.transform.parent.Find(gameObject.name + "HighLight").gameObject.GetComponent<Image> ().color;
					if (imageColor.a > 0) {
						highLightColor.a -= 0.2f;
						imageColor.a -= 0.35f;
						if (anim != null)
							anim.SetTrigger (animString);
					}

					gameObject.GetComponent<Image> ().color = imageColor;
					gameObject.transform.parent.Find(gameObject.name + "HighLight").gameObject.GetComponent<Image> ().color = highLightColor;

					// On removal the tool that finished the job is reported, unless it clipped the
					// item, which its first clip reported. Then the highlight and the item are hidden.
					if (imageColor.a <= 0) {
						if (currentTrash != TrashType.Clippable)
							GameManager.instance.RegisterAction (ToolDrag.toolBeingDragged.GetComponent<ToolDrag> ().toolType);
						gameObject.transform.parent.Find (gameObject.name + "HighLight").gameObject.SetActive (false);
						gameObject.SetActive (false);
					}
				} else if (ToolDrag.toolBeingDragged.GetComponent<ToolDrag> ().enabled) {
					if (anim != null)
						anim.SetTrigger (animString);
					// Shows the foam whose number matches this item's number, so an item named X3
					// shows Foam3 under the object tagged Removable.
					GameObject.FindGameObjectWithTag ("Removable").transform.Find ("Foam" + Regex.Match (transform.name , @"\d+").Value).gameObject.SetActive (true);
					StartCoroutine (CleanDirt (1f));
				}
			}
		} 
	}

	/// <summary>
	/// Disables the tool's ToolDrag for sec seconds, then re-enables it, returns it to its drag
	/// start, hides the dirt and reports a spray action. The same tool is expected to still be
	/// dragged when the wait ends.
	/// </summary>
	public IEnumerator CleanDirt(float sec)
	{
		ToolDrag.toolBeingDragged.GetComponent<ToolDrag> ().enabled = false; 
		yield return new WaitForSeconds (sec);
		ToolDrag.toolBeingDragged.GetComponent<ToolDrag> ().enabled = true; 
		ToolDrag.toolBeingDragged.GetComponent<RectTransform> ().position = ToolDrag.startPosition ;
		gameObject.SetActive (false);
		GameManager.instance.RegisterAction (ToolType.CleaningLiquid);


	}
}
