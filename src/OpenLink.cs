/*
 * Opens the appLink URL set in the inspector when this UI element is clicked.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class OpenLink : MonoBehaviour, IPointerClickHandler
{

    public string appLink;

    public void OnPointerClick(PointerEventData eventData)
    {
        Application.OpenURL(appLink);
    }
}
