/*
 * Handles a click on a card sprite in the flower shop. When the game manager accepts the sprite,
 * the handler copies it into the made basket's card slots for the active basket type, shows that
 * basket, asks the manager whether the creation is complete and advances the tutorial. When the
 * sprite is rejected, it flashes the red cover over the order. Order and made slots are found
 * relative to this object's grandparent.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class FlowerShopCardOnClick : MonoBehaviour,IPointerClickHandler
{
    public void OnPointerClick(PointerEventData eventData)
    {
        // A rejected sprite skips everything below and only fires the flash in the final else
        // branch.
        if (GameManager.instance.CheckIfCorrectSpriteClicked(gameObject.GetComponent<Image>().sprite))
        {
            if (GameManager.instance.activeBasketType == BasketType.Type1)
            {
                // Order slots hold the wanted cards and made slots show what the player has
                // placed. The Type1 and Type2 branches differ only in these paths.
                Transform orderCard1 = transform.parent.parent.Find("Order/Type1/Card");
                Transform orderCard2 = transform.parent.parent.Find("Order/Type1/Card2");

                Transform madeCard1 = transform.parent.parent.Find("Made/Type1/Card");
                Transform madeCard2 = transform.parent.parent.Find("Made/Type1/Card2");

                // The made basket is shown on the first accepted part, so a card placed before
                // anything else still appears inside a basket.
                if (!GameObject.Find("Canvas").transform.Find("FlowerShop/AnimationHolder/Body/Made/Type1/Basket").gameObject.activeSelf)
                {
                    GameObject.Find("Canvas").transform.Find("FlowerShop/AnimationHolder/Body/Made/Type1/Basket").gameObject.SetActive(true);
                }

                // Worked example: the order has Card=A and Card2=A. The first click on A finds
                // made Card inactive, so only made Card gets A. The second click on A finds made
                // Card active and Card2 also A, so made Card2 gets A too. With an order of Card=A
                // and Card2=B, clicking B takes the else branch and fills made Card2.
                if (orderCard1.GetComponent<Image>().sprite == gameObject.GetComponent<Image>().sprite)
                {
                    if (madeCard1.gameObject.activeSelf && orderCard2.GetComponent<Image>().sprite == gameObject.GetComponent<Image>().sprite)
                    {
                        madeCard2.GetComponent<Image>().sprite = gameObject.GetComponent<Image>().sprite;
                        madeCard2.gameObject.SetActive(true);
                    }
                    madeCard1.GetComponent<Image>().sprite = gameObject.GetComponent<Image>().sprite;
                    madeCard1.gameObject.SetActive(true);
                }
                else
                {
                    madeCard2.GetComponent<Image>().sprite = gameObject.GetComponent<Image>().sprite;
                    madeCard2.gameObject.SetActive(true);
                }
            }
            else
            {
                Transform orderCard1 = transform.parent.parent.Find("Order/Type2/Card");
                Transform madeCard1 = transform.parent.parent.Find("Made/Type2/Card");
                Transform madeCard2 = transform.parent.parent.Find("Made/Type2/Card2");
                Transform orderCard2 = transform.parent.parent.Find("Order/Type2/Card2");

                if (!GameObject.Find("Canvas").transform.Find("FlowerShop/AnimationHolder/Body/Made/Type2/Basket").gameObject.activeSelf)
                {
                    GameObject.Find("Canvas").transform.Find("FlowerShop/AnimationHolder/Body/Made/Type2/Basket").gameObject.SetActive(true);
                }

                if (orderCard1.GetComponent<Image>().sprite == gameObject.GetComponent<Image>().sprite)
                {
                    if (madeCard1.gameObject.activeSelf && orderCard2.GetComponent<Image>().sprite == gameObject.GetComponent<Image>().sprite)
                    {
                        madeCard2.GetComponent<Image>().sprite = gameObject.GetComponent<Image>().sprite;
                        madeCard2.gameObject.SetActive(true);
                    }
                    madeCard1.GetComponent<Image>().sprite = gameObject.GetComponent<Image>().sprite;
                    madeCard1.gameObject.SetActive(true);
                }
                else
                {
                    madeCard2.GetComponent<Image>().sprite = gameObject.GetComponent<Image>().sprite;
                    madeCard2.gameObject.SetActive(true);
                }
            }

            // This runs after the slots are set, so the manager sees the result of this click.
            GameManager.instance.CheckIfCreationDone();

            // During the tutorial, the next hint depends on whether the Type1 made Card2 slot is
            // filled. If it is empty, the card trigger fires again; otherwise the tutorial checks
            // for missing parts.
            if (!GlobalVariables.FSTutorialPassed)
            {
                if (!transform.parent.parent.Find("Made/Type1/Card2").gameObject.activeSelf)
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
            // A wrong choice flashes the red cover over the order.
            GameObject.Find("Canvas").transform.Find("FlowerShop/AnimationHolder/Body/Order/RedCover").GetComponent<Animator>().SetTrigger("Flash");
        }
    }
}
