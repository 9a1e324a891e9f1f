/*
 * Lets the player drag loose trash toward the bin. Only DraggableTrash items start a drag. Such an
 * item publishes itself in the static trashBeingDragged, which TrashBinDrop reads on drop, and
 * stops blocking raycasts so the bin beneath can receive the drop. If the item is released without
 * a successful drop, it returns to its start.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class TrashDrag : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler {

	public static GameObject trashBeingDragged;
	public TrashType trashType;
	private Vector3 startPosition;
	private Vector3 dragLimit;
	void Start () 
	{
		dragLimit =	GameObject.Find ("Canvas").transform.Find ("DragLimit").position;

	}

	public void OnBeginDrag(PointerEventData eventData)
	{
		
		if (trashType == TrashType.DraggableTrash) 
		{
			trashBeingDragged = gameObject;
			startPosition = gameObject.transform.position;
			gameObject.GetComponent<CanvasGroup> ().blocksRaycasts = false;

			transform.parent.parent.Find ("HintCloud").gameObject.SetActive (false);
			if (!GlobalVariables.CGTutorialPassed)
				transform.parent.parent.Find ("Tutorial").GetComponent<TutorialScript> ().StopAnimation ();
		}
	}
		
	public void OnDrag(PointerEventData eventData)
	{
		// Other trash types never set the shared reference, so they stay where they are.
		if (trashBeingDragged != null) 
		{
			
			Vector3 positon = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			if (positon.y < dragLimit.y) {
				// Unlike the tools, trash follows the pointer with no offset, and z is fixed at
				// 10.
				transform.position = new Vector3 (positon.x, positon.y, 10);	
			}
			Debug.Log (positon);
		}
		
	}
	public void OnEndDrag(PointerEventData eventData)
	{
		if (trashBeingDragged != null) 
		{
			
			trashBeingDragged.transform.position = startPosition;
			trashBeingDragged.GetComponent<CanvasGroup> ().blocksRaycasts = true;
			trashBeingDragged = null;

		}

	}
}
