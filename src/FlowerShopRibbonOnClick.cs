/*
 * Handles a click on a ribbon button. The ribbonSprite field, not the button's Image sprite, is
 * used both for the manager's check and for the made Ribbon slot. An accepted ribbon is shown on
 * the active basket type, the basket is made visible, the manager checks whether the creation is
 * done and the tutorial advances. A rejected ribbon flashes the red cover.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class FlowerShopRibbonOnClick : MonoBehaviour,IPointerClickHandler
{
    /// <summary>
    /// Set in the inspector, this sprite alone decides whether the click is accepted and what the
    /// Ribbon slot shows.
    /// </summary>
    public Sprite ribbonSprite;

    public void OnPointerClick(PointerEventData eventData)
    {
        if (GameManager.instance.CheckIfCorrectSpriteClicked(ribbonSprite))
        { 
            if(GameManager.instance.activeBasketType == BasketType.Type1)
            { 
                transform.parent.parent.Find("Made/Type1/Ribbon").gameObject.SetActive(true);
                transform.parent.parent.Find("Made/Type1/Ribbon").GetComponent<Image>().sprite = ribbonSprite;

                if (!GameObject.Find("Canvas").transform.Find("FlowerShop/AnimationHolder/Body/Made/Type1/Basket").gameObject.activeSelf)
                {
                    GameObject.Find("Canvas").transform.Find("FlowerShop/AnimationHolder/Body/Made/Type1/Basket").gameObject.SetActive(true);
                }

                // Only the Type1 branch plays a tutorial animation, and it passes the manager's
                // level type to it.
                if (!GlobalVariables.FSTutorialPassed)
                {
                    GameObject.Find("Canvas").transform.Find("FlowerShop/AnimationHolder/Body/Tutorial").GetComponent<TutorialScript>().PlayAnimation(GameManager.instance.levelType);
                }
            }
            else
            {
                transform.parent.parent.Find("Made/Type2/Ribbon").gameObject.SetActive(true);
                transform.parent.parent.Find("Made/Type2/Ribbon").GetComponent<Image>().sprite = ribbonSprite;

                if (!GameObject.Find("Canvas").transform.Find("FlowerShop/AnimationHolder/Body/Made/Type2/Basket").gameObject.activeSelf)
                {
                    GameObject.Find("Canvas").transform.Find("FlowerShop/AnimationHolder/Body/Made/Type2/Basket").gameObject.SetActive(true);
                }
            }
            GameManager.instance.CheckIfCreationDone();

            // Once the ribbon is placed, the tutorial moves on to the card hint. If made Card is
            // already active, it checks for missing parts instead.
            if (!GlobalVariables.FSTutorialPassed)
            {
                if (!transform.parent.parent.Find("Made/Type1/Card").gameObject.activeSelf)
                {
                    GameObject.Find("Canvas").transform.Find("FlowerShop/AnimationHolder/Body/Tutorial").GetComponent<Animator>().SetTrigger("card");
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
