/*
 * Lets the player drag a garden tool over the UI and exposes the drag as static state that
 * TrashCleaning reads while the pointer crosses trash. Begin-drag records the tool and its start
 * position, and stops the tool blocking raycasts so trash underneath still gets pointer events. It
 * also hides hints and highlights the trash this tool can clean. Drag moves the tool with a
 * per-tool offset from the pointer, held below a DragLimit marker. End-drag clears the highlights
 * and snaps the tool back.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class ToolDrag : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{

	/// <summary>
	/// This flag is shared by all tools, and OnEndDrag returns the tool to startPosition only while
	/// it is true.
	/// </summary>
	public static bool dragging;

	[HideInInspector]
	public Animator anim;

	/// <summary>
	/// Being static, it tracks one drag at a time. TrashCleaning and the coroutines below read it,
	/// and it is null between drags.
	/// </summary>
	public static GameObject toolBeingDragged = null;
	public ToolType toolType;
	/// <summary>
	/// TrashCleaning.CleanDirt also reads this to put the tool back after spraying.
	/// </summary>
	public static Vector3 startPosition;

	public Vector3 dragLimit;
	void Start()
	{
		dragLimit =	GameObject.Find ("Canvas").transform.Find ("DragLimit").position;
	}

    public void OnBeginDrag(PointerEventData eventData)
    {
        toolBeingDragged = gameObject;
        startPosition = transform.position;
        gameObject.GetComponent<CanvasGroup>().blocksRaycasts = false;
		anim = toolBeingDragged.GetComponent<Animator> ();
		dragging = true;
		if (GameManager.instance.levelType == LevelType.CleaningGarden) 
		{
			transform.parent.parent.Find ("HintCloud").gameObject.SetActive (false);
			if (!GlobalVariables.CGTutorialPassed)
				transform.parent.parent.Find ("Tutorial").GetComponent<TutorialScript> ().StopAnimation ();
			
			// Maps the tool to the kind of trash it cleans. Tools that are not listed keep
			// DraggableTrash.
			TrashType currentTrash = TrashType.DraggableTrash;
			switch (toolBeingDragged.GetComponent<ToolDrag> ().toolType) 
			{
			case ToolType.Broom:
				currentTrash = TrashType.Broomable;
				break;
			case ToolType.Rake:
				currentTrash = TrashType.Rakeable;
				break;
			case ToolType.Clippers:
				currentTrash = TrashType.Clippable;
				break;
			case ToolType.CleaningLiquid:
				currentTrash = TrashType.Dirt;
				break;
			case ToolType.Duster:
				currentTrash = TrashType.Dustable;
				break;
			case ToolType.Sponge:
				currentTrash = TrashType.Foam;
				break;
			default:
				break;	
			}


			Transform trash = GameObject.Find ("Removable").transform;
			foreach (Transform t in trash) {
				if (t.GetComponent<TrashDrag> () != null)
					if (t.GetComponent<TrashDrag> ().trashType == currentTrash) {
						if (t.gameObject.activeSelf) {
							// An item is lit only if it is active and has a sibling named with a
							// HighLight suffix. A clippable item is lit only while its animator is
							// still in "New State", so items already clipped stay unlit.
							if (t.parent.Find (t.gameObject.name + "HighLight") != null) {
								if (currentTrash == TrashType.Clippable) {
									if (t.gameObject.GetComponent<Animator> ().GetCurrentAnimatorStateInfo (0).IsName ("New State"))
										t.parent.Find (t.gameObject.name + "HighLight").gameObject.SetActive (true);
								} else
									t.parent.Find (t.gameObject.name + "HighLight").gameObject.SetActive (true);
							}
						}
					}
			}

		}

		if (GameManager.instance.levelType == LevelType.GardeningFlowers) 
		{
			if (toolType == ToolType.Showel || toolType == ToolType.ReapingHook)
			{
				transform.parent.parent.Find ("Tutorial").GetComponent<TutorialScript> ().StopAnimation ();

			}
			}

		if (GameManager.instance.levelType == LevelType.GardeningFlowers && toolType != ToolType.Seeds) 
		{
			// Making it the last sibling draws it over the other UI items while it is dragged.
			transform.SetAsLastSibling ();

		}
    }

    public void OnDrag(PointerEventData eventData)
    {
		Vector3 screenMousePosition = Input.mousePosition;
			

		// The offset is a third of the tool's height, scaled from a 1080-high reference to the
		// screen. A 300-unit tool on a 1920-pixel screen gives 300/3/1080*1920, about 178 pixels.
		// Brooms, rakes and shovels then sit 178 pixels above the finger, clippers, duster, spray
		// and seeds sit 356 pixels below it, and every tool sits 178 pixels to the left.
		float dif = ((GetComponent<RectTransform>().rect.height / 3f)/1080f)*Screen.height;
		if (toolType == ToolType.Broom || toolType == ToolType.Rake ||  toolType == ToolType.Showel)
			screenMousePosition.y += dif;
		if (toolType == ToolType.Clippers ||  toolType == ToolType.Duster ||  toolType == ToolType.CleaningLiquid || toolType == ToolType.Seeds)
			screenMousePosition.y -= dif*2;
		screenMousePosition.x -= dif;
        Vector3 worldPositon = Camera.main.ScreenToWorldPoint(screenMousePosition);
        worldPositon.z = 10;
		// A point at or above DragLimit is ignored rather than clamped, so the tool stays at its
		// last allowed position.
		if (worldPositon.y < dragLimit.y) {
			toolBeingDragged.transform.position = worldPositon;
		}
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        if (GameManager.instance.levelType == LevelType.CleaningGarden)
		{
			transform.parent.parent.Find ("HintCloud").gameObject.SetActive (true);
		}
			
		gameObject.GetComponent<CanvasGroup>().blocksRaycasts = true;

		if (UnityEngine.SceneManagement.SceneManager.GetActiveScene ().name.Contains ("CleaningGarden")) 
		{
			TrashType currentTrash = TrashType.DraggableTrash;
			switch (toolBeingDragged.GetComponent<ToolDrag> ().toolType) 
			{
			case ToolType.Broom:
				currentTrash = TrashType.Broomable;
				break;
			case ToolType.Rake:
				currentTrash = TrashType.Rakeable;
				break;
			case ToolType.Clippers:
				currentTrash = TrashType.Clippable;
				break;
			case ToolType.CleaningLiquid:
				currentTrash = TrashType.Dirt;
				break;
			case ToolType.Duster:
				currentTrash = TrashType.Dustable;
				break;
			case ToolType.Sponge:
				currentTrash = TrashType.Foam;
				break;
			default:
				break;	
			}


			Transform t = GameObject.Find ("Removable").transform;
			foreach (Transform child in t) {
				// Every highlight under Removable is hidden, whichever tool was dragged.
				if (child.name.Contains ("HighLight"))
					child.gameObject.SetActive (false);
			}
		}

		if (dragging)
		{
			toolBeingDragged.transform.position = startPosition;
			
		}
		toolBeingDragged = null;
		dragging = false;
		anim = null;



    }

	/// <summary>
	/// Turns the dragged tool into Seeds for sec seconds, so passing over more clippable trash
	/// finds no match. Seeds uses the same pointer offset as Clippers, so the tool does not jump.
	/// The tool object is captured first because toolBeingDragged may be null or another tool when
	/// the wait ends. A tool must be in a drag when this starts.
	/// </summary>
	public static IEnumerator DisableClippingForSeconds(float sec)
	{
		GameObject tool = toolBeingDragged;
		toolBeingDragged.GetComponent<ToolDrag>().toolType = ToolType.Seeds;
		yield return new WaitForSeconds (sec);
		tool.GetComponent<ToolDrag>().toolType = ToolType.Clippers;


	}
}
