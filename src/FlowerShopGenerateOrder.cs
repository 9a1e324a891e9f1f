/*
 * Builds a random flower shop order. After the game manager resets the previous order, it picks
 * basket type 1 or 2 and records that type as both the active order type and the active basket
 * type. It then activates that type's order slots and fills them with random sprites from the
 * inspector-set arrays. The level decides how many parts appear. While the flower shop tutorial is
 * not passed, a fixed Type1 order with every part shown is used instead, and the tutorial's basket
 * hint starts.
 */
using UnityEngine;
using UnityEngine.UI;

public class FlowerShopGenerateOrder : MonoBehaviour
{
    /// <summary>
    /// These are sprite pools, and each array needs at least one entry for any level that draws
    /// from it.
    /// </summary>
    public Sprite[] type1Baskets;
    public Sprite[] type2Baskets;
    public Sprite[] ribbons;
    public Sprite[] flowers;
    public Sprite[] canvases;
    public Sprite[] cards;

    /// <summary>
    /// Level sets the parts: 1 or less gives basket, canvas and flowers, 2 adds a ribbon, 3 adds a
    /// card, and 4 or more adds a second card. For example, level 3 shows a ribbon and Card but
    /// leaves Card2 untouched.
    /// </summary>
    public void GenerateOrder(int level)
    {
        GameManager.instance.ResetOrder();

        // Integer Random.Range excludes the upper bound, so whatType is 0 or 1 with even odds. It
        // is drawn in tutorial mode as well but goes unread there.
        int whatType = Random.Range(0, 2);

        if (!GlobalVariables.FSTutorialPassed)
        {
            Transform order = GameObject.Find("Canvas").transform.Find("FlowerShop/AnimationHolder/Body/Order/Type1");

            // The tutorial order sprites are not assigned here, so the slots keep the sprites
            // already set on them in the scene.
            GameManager.instance.activeOrderType = BasketType.Type1;
            GameManager.instance.activeBasketType = BasketType.Type1;

            order.gameObject.SetActive(true);
            order.Find("Basket").gameObject.SetActive(true);
            order.Find("Canvas").gameObject.SetActive(true);
            order.Find("Flowers").gameObject.SetActive(true);
            order.Find("Ribbon").gameObject.SetActive(true);
            order.Find("Card").gameObject.SetActive(true);
            order.Find("Card2").gameObject.SetActive(true);

            if (!GlobalVariables.FSTutorialPassed)
            {
                GameObject.Find("Canvas").transform.Find("FlowerShop/AnimationHolder/Body/Tutorial").GetComponent<Animator>().SetTrigger("basket");
            }

        }
        else if (whatType == 0)
        {
            GameManager.instance.activeOrderType = BasketType.Type1;
            GameManager.instance.activeBasketType = BasketType.Type1;



            Transform order = GameObject.Find("Canvas").transform.Find("FlowerShop/AnimationHolder/Body/Order/Type1");
            
            order.gameObject.SetActive(true);
            order.Find("Basket").gameObject.SetActive(true);
            order.Find("Basket").GetComponent<Image>().sprite = type1Baskets[Random.Range(0, type1Baskets.Length)];
            order.Find("Canvas").gameObject.SetActive(true);
            order.Find("Canvas").GetComponent<Image>().sprite = canvases[Random.Range(0, canvases.Length)];
            order.Find("Flowers").gameObject.SetActive(true);
            order.Find("Flowers").GetComponent<Image>().sprite = flowers[Random.Range(0, flowers.Length)];

            if (level >= 2)
            {
                order.Find("Ribbon").gameObject.SetActive(true);
                order.Find("Ribbon").GetComponent<Image>().sprite = ribbons[Random.Range(0, ribbons.Length)];
            }

            if (level >= 3)
            {
                order.Find("Card").gameObject.SetActive(true);
                // Each card is drawn independently, so Card and Card2 can get the same sprite; the
                // card click handler fills both made slots in that case.
                order.Find("Card").GetComponent<Image>().sprite = cards[Random.Range(0, cards.Length)];
            }

            if (level >= 4)
            {
                order.Find("Card2").gameObject.SetActive(true);
                order.Find("Card2").GetComponent<Image>().sprite = cards[Random.Range(0, cards.Length)];
            }
        }
        else
        {
            GameManager.instance.activeOrderType = BasketType.Type2;
            GameManager.instance.activeBasketType = BasketType.Type2;

            Transform order = GameObject.Find("Canvas").transform.Find("FlowerShop/AnimationHolder/Body/Order/Type2");

            order.gameObject.SetActive(true);
            order.Find("Basket").gameObject.SetActive(true);
            order.Find("Basket").GetComponent<Image>().sprite = type2Baskets[Random.Range(0, type2Baskets.Length)];
            order.Find("Canvas").gameObject.SetActive(true);
            order.Find("Canvas").GetComponent<Image>().sprite = canvases[Random.Range(0, canvases.Length)];
            order.Find("Flowers").gameObject.SetActive(true);
            order.Find("Flowers").GetComponent<Image>().sprite = flowers[Random.Range(0, flowers.Length)];

            if (level >= 2)
            {
                order.Find("Ribbon").gameObject.SetActive(true);
                order.Find("Ribbon").GetComponent<Image>().sprite = ribbons[Random.Range(0, ribbons.Length)];
            }

            if (level >= 3)
            {
                order.Find("Card").gameObject.SetActive(true);
                order.Find("Card").GetComponent<Image>().sprite = cards[Random.Range(0, cards.Length)];
            }

            if (level >= 4)
            {
                order.Find("Card2").gameObject.SetActive(true);
                order.Find("Card2").GetComponent<Image>().sprite = cards[Random.Range(0, cards.Length)];
            }
        }
    }
}
