/*
 * Handles a click on one basket choice in the flower shop. If GameManager accepts the clicked
 * sprite for the current order, it records the basket type, shows this sprite in the matching Made
 * slot and checks whether the order is complete. Otherwise the order's red cover flashes. While
 * the shop tutorial runs, it next points to the canvas step, or asks the tutorial to check what is
 * missing when a canvas is already placed.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

//Type 0 - red background, blue decorations
//Type 1 - blue background, red decorations

public class FlowerShopBasketOnClick : MonoBehaviour, IPointerClickHandler
{
    public BasketType basketType;

    public void OnPointerClick(PointerEventData eventData)
    {
        //Get the sprite of the clicked item
        var clickedSprite = this.gameObject.GetComponent<Image>().sprite;
        if(GameManager.instance.CheckIfCorrectSpriteClicked(clickedSprite))
        {
            GameManager.instance.ChangeBasket(basketType);
            // BasketType.Type1 fills Made/Type1; every other type fills Made/Type2.
            if (basketType == BasketType.Type1)
            {
                this.transform.parent.parent.Find("Made/Type1/Basket").gameObject.SetActive(true);
                this.transform.parent.parent.Find("Made/Type1/Basket").GetComponent<Image>().sprite = this.GetComponent<Image>().sprite;
            } else
            {
                this.transform.parent.parent.Find("Made/Type2/Basket").gameObject.SetActive(true);
                this.transform.parent.parent.Find("Made/Type2/Basket").GetComponent<Image>().sprite = this.GetComponent<Image>().sprite;
            }
            GameManager.instance.CheckIfCreationDone();

            if (!GlobalVariables.FSTutorialPassed)
            {
                // Only the Type1 canvas is checked here, whichever basket type was chosen.
                if(!this.transform.parent.parent.Find("Made/Type1/Canvas").gameObject.activeSelf)
                {
                    GameObject.Find("Canvas").transform.Find("FlowerShop/AnimationHolder/Body/Tutorial").GetComponent<Animator>().SetTrigger("canvas");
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
