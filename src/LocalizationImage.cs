/*
 * Sets the Image sprite to zh or en to match LocalizationManager's language and rechecks every
 * frame; any other language value leaves the sprite unchanged.
 */
using UnityEngine;
using UnityEngine.UI;
public class LocalizationImage : MonoBehaviour
{
    public Sprite zh;
    public Sprite en;
    public string key = string.Empty;
    void Start()
    {
        key = LocalizationManager.GetInstance.language;
        if (key == "zh")
        {
            GetComponent<Image>().sprite = zh;
        }
        if (key == "en")
        {
            GetComponent<Image>().sprite = en;
        }
    }

    void Update()
    {
        // The cached key skips GetComponent and sprite work on frames with no change.
        if (key == LocalizationManager.GetInstance.language)
        {
            return;
        }
        key = LocalizationManager.GetInstance.language;
        if (key == "zh")
        {
            GetComponent<Image>().sprite = zh;
        }
        if (key == "en")
        {
            GetComponent<Image>().sprite = en;
        }
    }
}
