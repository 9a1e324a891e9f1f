/*
 * On click, plays the button sound through SoundManager and loads the Home scene directly.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;

public class BackToHomeOnClick : MonoBehaviour, IPointerClickHandler
{

    public void OnPointerClick(PointerEventData eventData)
    {
        SoundManager.Instance.PlaySound(SoundManager.Instance.buttonClick);
        SceneManager.LoadScene("Home");
    }
}
