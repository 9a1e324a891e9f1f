/*
 * Accepts trash dropped on the bin, and only DraggableTrash counts. It plays the drop sound,
 * reports a Hand action, shows the trash's sprite on the bin's first child, hides the trash and
 * fires the bin's drop animation.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class TrashBinDrop : MonoBehaviour, IDropHandler {

	public void OnDrop(PointerEventData eventData)
	{
		Debug.Log ("OnDropTrashBin");
		if (TrashDrag.trashBeingDragged != null) 
		{
			if (TrashDrag.trashBeingDragged.GetComponent<TrashDrag> ().trashType == TrashType.DraggableTrash) {
				SoundManager.Instance.PlaySound (SoundManager.Instance.trashDropSound);
				GameManager.instance.RegisterAction (ToolType.Hand);
				transform.GetChild (0).GetComponent<Image> ().sprite = TrashDrag.trashBeingDragged.gameObject.GetComponent<Image> ().sprite;
				TrashDrag.trashBeingDragged.gameObject.SetActive (false);
				// Clearing the shared reference stops TrashDrag.OnEndDrag from moving the hidden
				// trash back.
				TrashDrag.trashBeingDragged = null;
				gameObject.GetComponent<Animator> ().SetTrigger ("trashDrop");
			}

		}

	}
}
