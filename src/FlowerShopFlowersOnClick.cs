/*
 * Handles a click on a flower sprite. When the game manager accepts this object's sprite, the
 * handler shows the made basket's Flowers slot for the active type with that sprite, makes sure
 * the basket is visible and asks the manager whether the creation is complete. A rejected sprite
 * flashes the red cover over the order.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class FlowerShopFlowersOnClick : MonoBehaviour,IPointerClickHandler
{
    public void OnPointerClick(PointerEventData eventData)
    {
        if (GameManager.instance.CheckIfCorrectSpriteClicked(gameObject.GetComponent<Image>().sprite))
        {
            if(GameManager.instance.activeBasketType == BasketType.Type1)
            { 
                // There is a single Flowers slot, so a second accepted flower click replaces the
                // sprite placed earlier; cards, by contrast, have two slots.
                transform.parent.parent.Find("Made/Type1/Flowers").gameObject.SetActive(true);
                transform.parent.parent.Find("Made/Type1/Flowers").GetComponent<Image>().sprite = transform.GetComponent<Image>().sprite;

                if (!GameObject.Find("Canvas").transform.Find("FlowerShop/AnimationHolder/Body/Made/Type1/Basket").gameObject.activeSelf)
                {
                    GameObject.Find("Canvas").transform.Find("FlowerShop/AnimationHolder/Body/Made/Type1/Basket").gameObject.SetActive(true);
                }
            }
            else
            {
                transform.parent.parent.Find("Made/Type2/Flowers").gameObject.SetActive(true);
                transform.parent.parent.Find("Made/Type2/Flowers").GetComponent<Image>().sprite = transform.GetComponent<Image>().sprite;

                if (!GameObject.Find("Canvas").transform.Find("FlowerShop/AnimationHolder/Body/Made/Type2/Basket").gameObject.activeSelf)
                {
                    GameObject.Find("Canvas").transform.Find("FlowerShop/AnimationHolder/Body/Made/Type2/Basket").gameObject.SetActive(true);
                }
            }
            GameManager.instance.CheckIfCreationDone();

            // GenerateOrder always sets Type1 during the tutorial, so only Type1 paths are checked
            // here. An empty Ribbon slot fires the ribbon hint; otherwise the tutorial looks for
            // missing parts.
            if (!GlobalVariables.FSTutorialPassed)
            {
                if (!transform.parent.parent.Find("Made/Type1/Ribbon").gameObject.activeSelf)
                {
                    GameObject.Find("Canvas").transform.Find("FlowerShop/AnimationHolder/Body/Tutorial").GetComponent<Animator>().SetTrigger("ribbon");
                }
                else
                {
                    GameObject.Find("Canvas").transform.Find("FlowerShop/AnimationHolder/Body/Tutorial").GetComponent<TutorialScript>().FSCheckMissing();
                }
            }
        }
        else
        {
            GameObject.Find("Canvas").transform.Find("FlowerShop/AnimationHolder/Body/Order/RedCover").GetComponent<Animator>().SetTrigger("Flash");
        }
    }
}
