/*
 * On a click, plays the button sound, fires the Pressed animation trigger, then asks GameManager
 * to restart the level.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class RestartButtonOnClick : MonoBehaviour, IPointerClickHandler
{
    public void OnPointerClick(PointerEventData eventData)
    {
        SoundManager.Instance.PlaySound(SoundManager.Instance.buttonClick);
        gameObject.GetComponent<Animator>().SetTrigger("Pressed");
        GameManager.instance.RestartLevel();
    }
}
