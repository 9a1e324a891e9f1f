/*
 * Decides once, in Start, whether this button is shown, using its BTN kind and what
 * Constant.instance reports (reward and order flags, channel string, age). Its click handlers pass
 * on to Constant.instance or flip the stored language.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonMgr : MonoBehaviour
{
    /// <summary>
    /// Set in the Inspector. Inside this class it hides the inherited Object.name property, so the
    /// switch reads this enum and not the object's name.
    /// </summary>
    public BTN name;
    // Use this for initialization
    void Start()
    {
        // Hidden first, so any case that does not enable the button leaves it off. This includes
        // channels not matched below.
        gameObject.SetActive(false);
        switch (name)
        {
            case BTN.REWARD:
                gameObject.SetActive(Constant.instance.getReward());
                break;
            case BTN.ORDER:
                gameObject.SetActive(Constant.instance.getOrder());
                break;
            case BTN.MOREGAME:
                if (Constant.instance.getChannel() == "lanbetec")
                {
                    this.gameObject.SetActive(true);
                }
                break;
            case BTN.YINSI:
                if (Constant.instance.getChannel() != "none" && Constant.instance.getChannel() != "overseas")
                {
                    this.gameObject.SetActive(true);
                }
                break;
            case BTN.KEFU:
                if (Constant.instance.getChannel() == "lanbetec" || Constant.instance.getChannel() == "vivo")
                {
                    this.gameObject.SetActive(true);
                }
                break;
            case BTN.EXIT:
                this.gameObject.SetActive(true);
                break;
            // Only for one channel. Under 18, the Text child is hidden and the img child gets a
            // sprite from Resources at "Textrues/" plus the age, so age 12 loads "Textrues/12". At
            // 18 or over, the image is hidden instead.
            case BTN.AGE:
                if (Constant.instance.getChannel() == "vivo")
                {
                    this.gameObject.SetActive(true);
                    GameObject on = gameObject.transform.Find("img").gameObject;
                    GameObject off = gameObject.transform.Find("Text").gameObject;
                    if (Constant.instance.getAge() < 18)
                    {
                        off.SetActive(false);
                        Image img = on.transform.GetComponent<Image>();
                        Sprite src = Resources.Load("Textrues/" + Constant.instance.getAge(), typeof(Sprite)) as Sprite;
                        img.overrideSprite = src;
                    }
                    else
                    {
                        on.SetActive(false);
                    }
                }
                break;
            case BTN.LANG:
                if (Constant.instance.getChannel() != "overseas")
                {
                    this.gameObject.SetActive(true);
                }
                break;
        }
    }

    // Update is called once per frame
    void Update()
    {
    }
    public void exit()
    {
        Constant.instance.exit();
    }
    public void clickYS()
    {
        Constant.instance.clickYS();
    }
    public void more()
    {
        Constant.instance.moreGame();
    }
    public void changeLang()
    {
        // "zh" becomes "en" and "en" becomes "zh". Anything else, including the empty string
        // returned when the key is unset, becomes "zh".
        string lange = PlayerPrefs.GetString("lang");
        if (lange.Equals("zh"))
        {
            lange = "en";
        }
        else if (lange.Equals("en"))
        {
            lange = "zh";
        }
        else
        {
            lange = "zh";
        }
        PlayerPrefs.SetString("lang", lange);
        // LocalizationText and LocalizationImage poll the manager in Update, so they pick up this
        // change on the next frame.
        LocalizationManager.GetInstance.setLang(lange);
    }

    public enum BTN
    {
        REWARD,
        ORDER,
        MOREGAME,
        YINSI,
        KEFU,
        EXIT,
        AGE,
        LANG
    }
}
