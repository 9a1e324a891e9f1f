/*
 * A click asks GameManager to reset the map, with no sound or confirmation.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;

public class ButtonResetMapOnClick : MonoBehaviour, IPointerClickHandler
{

    public void OnPointerClick(PointerEventData eventData)
    {
        GameManager.instance.ResetMap();
    } 
}
