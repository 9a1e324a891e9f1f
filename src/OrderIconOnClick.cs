/*
 * On a click, resumes the Canvas timer, empties the basket and then generates a new order, in that
 * order.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class OrderIconOnClick : MonoBehaviour, IPointerClickHandler {
    public void OnPointerClick(PointerEventData eventData)
    {
		GameObject.Find ("Canvas").GetComponent<TimerScript> ().Continue (); 
        GameManager.instance.ResetBasket();
        GameManager.instance.GenerateOrder();
    }
}
