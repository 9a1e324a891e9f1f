/*
 * Opens and closes the settings panel on alternate clicks by firing its Open or Close animation
 * trigger.
 */
using UnityEngine;
using UnityEngine.EventSystems;


public class SettingsButtonOnClick : MonoBehaviour, IPointerClickHandler
{
    /// <summary>
    /// Starts false, so the first click opens the panel; it tracks only clicks on this button.
    /// </summary>
    bool opened;

    public void OnPointerClick(PointerEventData eventData)
    {
        if (!opened)
        {
            GameObject.Find("Canvas").transform.Find("Home/AnimationHolder/Body/SettingsPanel").GetComponent<Animator>().SetTrigger("Open");
            opened = true;
        }
        else
        {
            GameObject.Find("Canvas").transform.Find("Home/AnimationHolder/Body/SettingsPanel").GetComponent<Animator>().SetTrigger("Close");
            opened = false;
        }
    }
}
