/*
 * Plays the click sound, adds an alert sound when more than one flower shop order is counted, and
 * then hands the check to the game manager.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class FlowerShopCheckButtonClick : MonoBehaviour, IPointerClickHandler
{
    public void OnPointerClick(PointerEventData eventData)
    {
        SoundManager.Instance.PlaySound(SoundManager.Instance.buttonClick);
        if (GameManager.instance.numberOfFlowerShopOrders > 1)
        {
            SoundManager.Instance.PlaySound(SoundManager.Instance.alert);
        }
        GameManager.instance.CheckButtonClick();
    }
    
}
