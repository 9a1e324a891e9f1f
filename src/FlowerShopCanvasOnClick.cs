/*
 * Handles a click on a canvas choice in the flower shop. GameManager checks the inspector canvas
 * sprite against the current order. On success the sprite goes into the Made slot for the basket
 * type chosen earlier, that slot's basket image is switched on if still hidden, and completion is
 * checked. A wrong choice flashes the order's red cover. During the shop tutorial the next hint is
 * the flowers step, unless flowers are already placed, in which case the tutorial checks what is
 * missing.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

//Type 0 - red background, blue decorations
//Type 1 - blue background, red decorations

public class FlowerShopCanvasOnClick : MonoBehaviour, IPointerClickHandler
{
    public Sprite canvas;

    public void OnPointerClick(PointerEventData eventData)
    {
        if (GameManager.instance.CheckIfCorrectSpriteClicked(canvas))
        {
            // activeBasketType comes from an earlier basket click; Type1 selects Made/Type1, and
            // any other value selects Made/Type2.
            if (GameManager.instance.activeBasketType == BasketType.Type1)
            {
                this.transform.parent.parent.Find("Made/Type1/Canvas").gameObject.SetActive(true);
                this.transform.parent.parent.Find("Made/Type1/Canvas").GetComponent<Image>().sprite = canvas;
                // The basket image is shown even if no basket was picked, so a canvas never
                // appears without one; it keeps whatever sprite it already has.
                if(!GameObject.Find("Canvas").transform.Find("FlowerShop/AnimationHolder/Body/Made/Type1/Basket").gameObject.activeSelf)
                {
                    GameObject.Find("Canvas").transform.Find("FlowerShop/AnimationHolder/Body/Made/Type1/Basket").gameObject.SetActive(true);
                }
                
            }
            else
            {
                this.transform.parent.parent.Find("Made/Type2/Canvas").gameObject.SetActive(true);
                this.transform.parent.parent.Find("Made/Type2/Canvas").GetComponent<Image>().sprite = canvas;
                if (!GameObject.Find("Canvas").transform.Find("FlowerShop/AnimationHolder/Body/Made/Type2/Basket").gameObject.activeSelf)
                {
                    GameObject.Find("Canvas").transform.Find("FlowerShop/AnimationHolder/Body/Made/Type2/Basket").gameObject.SetActive(true);
                }
            }
            GameManager.instance.CheckIfCreationDone();

            if (!GlobalVariables.FSTutorialPassed)
            {
                // Only Made/Type1/Flowers is checked, whatever the active basket type.
                if (!this.transform.parent.parent.Find("Made/Type1/Flowers").gameObject.activeSelf)
                {
                    GameObject.Find("Canvas").transform.Find("FlowerShop/AnimationHolder/Body/Tutorial").GetComponent<Animator>().SetTrigger("flowers");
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
