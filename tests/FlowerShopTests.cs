/*
 * Plays the flower shop level. Clicking the icon shows an order; the player clicks the matching
 * basket, canvas, flowers, ribbon and cards, then the check button delivers it. Shop builds a
 * timer of the given seconds, one sprite per part, and Type1 and Type2 copies of every part under
 * Order, Made and the character's basket. It also adds the clickable choices, including a wrong
 * canvas and a Type2 basket that uses the Type1 sprite. Part and Fulfil read activeOrderType, so
 * they follow whichever basket type the current order uses. Three orders are counted down on the
 * icon text.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class FlowerShopTests : Play
{
    private const string Body = "Canvas/FlowerShop/AnimationHolder/Body";
    /// <summary>
    /// Listed in the same order as tutorialOrder below, so index i pairs each part with its
    /// tutorial sprite.
    /// </summary>
    private static readonly string[] Parts = { "Basket", "Canvas", "Flowers", "Ribbon", "Card", "Card2" };
    private readonly Sprite basket1 = new Sprite(), basket2 = new Sprite(), canvas = new Sprite(), flowers = new Sprite(), ribbon = new Sprite();
    private readonly Sprite[] cards = { new Sprite(), new Sprite() };
    private readonly Sprite wrong = new Sprite();

    private void Shop(int seconds)
    {
        Enter(LevelType.FlowerShop, 1, "FlowerShop", () =>
        {
            GameManager.instance.flowerShopLevels = new[] { new FlowerShopLevel { time = seconds } };
            Add<TimerScript>("Canvas");
            Add<Canvas>("Canvas");
            FlowerShopGenerateOrder order = Add<FlowerShopGenerateOrder>(Body + "/Order");
            order.type1Baskets = new[] { basket1 };
            order.type2Baskets = new[] { basket2 };
            order.canvases = new[] { canvas };
            order.flowers = new[] { flowers };
            order.ribbons = new[] { ribbon };
            order.cards = cards;
            // The Order images start with the tutorial order: the Type1 basket, canvas, flowers,
            // ribbon and both cards.
            Sprite[] tutorialOrder = { basket1, canvas, flowers, ribbon, cards[0], cards[1] };
            foreach (string type in new[] { "Type1", "Type2" })
                for (int i = 0; i < Parts.Length; i++)
                {
                    Add<Image>(Body + "/Order/" + type + "/" + Parts[i]).sprite = tutorialOrder[i];
                    Add<Image>(Body + "/Made/" + type + "/" + Parts[i]);
                    Add<Image>(Body + "/CharacterHolder/AnimationHolder/Basket/" + type + "/" + Parts[i]);
                }
            Add<OrderIconOnClick>(Body + "/Order/Icon");
            Add<Text>(Body + "/Order/Icon/Text");
            Add<Animator>(Body + "/Order/RedCover");
            Add<FlowerShopCheckButtonClick>(Body + "/CheckButton");
            Add<Animator>(Body + "/Sparkles");
            Add<Animator>(Body + "/Tutorial");
            Add<TutorialScript>(Body + "/Tutorial");
            Add<Animator>(Body + "/CharacterHolder/AnimationHolder");
            Obj(Body + "/Timer").tag = "Timer";
            Add<Text>(Body + "/Timer/Text");
            Choice<FlowerShopBasketOnClick>("Baskets/Type1", basket1);
            // Type2Like1 is a Type2 basket showing the Type1 sprite; it is used to test switching
            // basket types.
            Choice<FlowerShopBasketOnClick>("Baskets/Type2", basket2).basketType = BasketType.Type2;
            Choice<FlowerShopBasketOnClick>("Baskets/Type2Like1", basket1).basketType = BasketType.Type2;
            // The canvas and ribbon choices carry their sprite in a field instead of in the Image.
            Choice<FlowerShopCanvasOnClick>("Canvases/Canvas", null).canvas = canvas;
            Choice<FlowerShopCanvasOnClick>("Canvases/Wrong", null).canvas = wrong;
            Choice<FlowerShopFlowersOnClick>("Flowers/Flowers", flowers);
            Choice<FlowerShopRibbonOnClick>("Ribbons/Ribbon", null).ribbonSprite = ribbon;
            Choice<FlowerShopCardOnClick>("Cards/Card0", cards[0]);
            Choice<FlowerShopCardOnClick>("Cards/Card1", cards[1]);
            PopUp("Canvas/PopUps/PopUpTimeUp");
            PopUp("Canvas/PopUps/PopUpLevelCompleteGardenDecoration");
        });
    }

    /// <summary>
    /// Adds an Image with the given sprite and the click component T on the same object, and
    /// returns T for any extra setup.
    /// </summary>
    private T Choice<T>(string path, Sprite sprite) where T : Component, new()
    {
        Add<Image>(Body + "/" + path).sprite = sprite;
        return Add<T>(Body + "/" + path);
    }

    /// <summary>
    /// Picks the Type1 or Type2 copy of a part from the enum name of the active order type.
    /// </summary>
    private GameObject Part(string where, string name)
    {
        string type = GameManager.instance.activeOrderType.ToString();
        return Obj(Body + "/" + where + "/" + type + "/" + name);
    }

    // Clicks, for each part the order shows, the choice that looks like it.
    private void Fulfil()
    {
        // The basket must match the order's type; Type2Like1 is not used here.
        string basket = GameManager.instance.activeOrderType == BasketType.Type1 ? "Baskets/Type1" : "Baskets/Type2";
        Host.Click(Obj(Body + "/" + basket));
        Host.Click(Obj(Body + "/Canvases/Canvas"));
        Host.Click(Obj(Body + "/Flowers/Flowers"));
        // The ribbon is clicked only when the order shows one; the later orders are expected to
        // have none.
        if (Part("Order", "Ribbon").activeSelf)
            Host.Click(Obj(Body + "/Ribbons/Ribbon"));
        // Each shown card's sprite is looked up in cards to find which choice to click. For
        // example, a Card2 holding cards[1] clicks Cards/Card1.
        foreach (string card in new[] { "Card", "Card2" }.Where(c => Part("Order", c).activeSelf))
            Host.Click(Obj(Body + "/Cards/Card" + System.Array.IndexOf(cards, Part("Order", card).GetComponent<Image>().sprite)));
    }

    [Fact]
    public void TheFlowerShop()
    {
        Shop(90);
        Assert.Equal("1 : 30", Obj(Body + "/Timer/Text").GetComponent<Text>().text);
        Assert.Equal("3", Obj(Body + "/Order/Icon/Text").GetComponent<Text>().text);
        // Before the icon is clicked, neither the order nor the check button is shown.
        Assert.False(Obj(Body + "/Order/Type1").activeSelf || Obj(Body + "/CheckButton").activeSelf);

        // Clicking the icon shows all six Type1 tutorial parts and fires the "basket" tutorial
        // trigger.
        Host.Click(Obj(Body + "/Order/Icon"));
        Assert.True(Parts.All(p => Obj(Body + "/Order/Type1/" + p).activeSelf));
        Assert.Equal(new[] { "basket" }, Obj(Body + "/Tutorial").GetComponent<Animator>().triggers);
        Host.Run(2.1f);
        Assert.Equal("1 : 27", Obj(Body + "/Timer/Text").GetComponent<Text>().text);

        Fulfil();
        Assert.Same(cards[1], Obj(Body + "/Made/Type1/Card2").GetComponent<Image>().sprite);
        // Once every part matches, the check button appears and the tutorial counts as passed.
        Assert.True(Obj(Body + "/CheckButton").activeSelf);
        Assert.True(GlobalVariables.FSTutorialPassed);
        Host.Click(Obj(Body + "/CheckButton"));
        // Delivering copies the made parts onto the character's basket, counts the icon down from
        // 3 to 2 and hides the check button.
        Assert.True(Obj(Body + "/CharacterHolder/AnimationHolder/Basket/Type1/Card2").activeSelf);
        Assert.Equal("2", Obj(Body + "/Order/Icon/Text").GetComponent<Text>().text);
        Assert.False(Obj(Body + "/CheckButton").activeSelf);

        // Orders two and three are generated, so Fulfil reads them instead of assuming the
        // tutorial layout.
        for (int order = 2; order <= 3; order++)
        {
            Host.Click(Obj(Body + "/Order/Icon"));
            Assert.False(Part("Order", "Ribbon").activeSelf);
            Fulfil();
            Assert.True(Obj(Body + "/CheckButton").activeSelf);
            Host.Click(Obj(Body + "/CheckButton"));
        }
        // After the third delivery the level completes and its number is saved in Finished. The
        // timer text must then stay the same over two more seconds.
        Assert.True(Obj("Canvas/PopUps/PopUpLevelCompleteGardenDecoration").activeSelf);
        Assert.Equal("1,", PlayerPrefs.GetString("Finished"));
        string time = Obj(Body + "/Timer/Text").GetComponent<Text>().text;
        Host.Run(2f);
        Assert.Equal(time, Obj(Body + "/Timer/Text").GetComponent<Text>().text);
    }

    [Fact]
    public void AWrongPartFlashesTheRedCover()
    {
        Shop(90);
        Host.Click(Obj(Body + "/Order/Icon"));
        // A wrong canvas and a basket of the wrong type each flash the red cover once, and neither
        // adds a made part.
        Host.Click(Obj(Body + "/Canvases/Wrong"));
        Host.Click(Obj(Body + "/Baskets/Type2"));
        Assert.Equal(new[] { "Flash", "Flash" }, Obj(Body + "/Order/RedCover").GetComponent<Animator>().triggers);
        Assert.False(Obj(Body + "/Made/Type1/Canvas").activeSelf || Obj(Body + "/Made/Type2/Basket").activeSelf);
    }

    [Fact]
    public void SwitchingTheBasketTypeCarriesTheMadePartsAcross()
    {
        Shop(90);
        Host.Click(Obj(Body + "/Order/Icon"));
        // The canvas is made on Type1 first. Picking a Type2 basket moves it to Type2 with its
        // sprite, uses the clicked basket's sprite and hides the Type1 copy. Later parts also go
        // to Type2.
        Host.Click(Obj(Body + "/Canvases/Canvas"));
        Host.Click(Obj(Body + "/Baskets/Type2Like1"));
        Assert.True(Obj(Body + "/Made/Type2/Canvas").activeSelf);
        Assert.Same(canvas, Obj(Body + "/Made/Type2/Canvas").GetComponent<Image>().sprite);
        Assert.Same(basket1, Obj(Body + "/Made/Type2/Basket").GetComponent<Image>().sprite);
        Assert.False(Obj(Body + "/Made/Type1/Canvas").activeSelf);
        Host.Click(Obj(Body + "/Flowers/Flowers"));
        Assert.True(Obj(Body + "/Made/Type2/Flowers").activeSelf);
    }

    [Fact]
    public void TimeOutShowsPopUpTimeUpUnlessTheTimerIsStopped()
    {
        // A two-second timer. While stopped, it shows no pop-up even after 3 s. Once continued, it
        // runs out within 1.1 s, showing PopUpTimeUp and sending the character to
        // CharacterMadDeparting.
        Shop(2);
        Host.Click(Obj(Body + "/Order/Icon"));
        Obj("Canvas").GetComponent<TimerScript>().StopTimer();
        Host.Run(3f);
        Assert.False(Obj("Canvas/PopUps/PopUpTimeUp").activeSelf);
        Obj("Canvas").GetComponent<TimerScript>().Continue();
        Host.Run(1.1f);
        Assert.True(Obj("Canvas/PopUps/PopUpTimeUp").activeSelf);
        Assert.True(Obj(Body + "/CharacterHolder/AnimationHolder").GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("CharacterMadDeparting"));
    }
}
