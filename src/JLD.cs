/*
 * Offers a rewarded video that unlocks a fixed set of levels. It hides itself when rewards are off
 * or that unlock string is already stored.
 */
using UnityEngine;

public class JLD : MonoBehaviour
{
    private int maxLevel;
    private void Awake()
    {
        if (PlayerPrefs.GetString("Unlocked") == "1,5,9,13,17," || !Constant.instance.getReward())
        {
            this.gameObject.SetActive(false);
        }
    }
    public void clickOpenVideo()
    {
        Constant.instance.rewardEvent.RemoveAllListeners();
        // Listeners are cleared first so the reward runs only JLSuccess.
        Constant.instance.rewardEvent.AddListener(() => { JLSuccess(); });
        Constant.instance.openVideo(0);
    }
    public void JLSuccess()
    {
        PlayerPrefs.SetString("Unlocked", "1,5,9,13,17,");
        GlobalVariables.unlockedLevels.Clear();
        GlobalVariables.LoadUnlockedLevelsFromPrefs();
        Map.instance.UnLockMap();
    }
    public void Update()
    {
        if (PlayerPrefs.GetString("Unlocked") == "1,5,9,13,17,")
        {
            this.gameObject.SetActive(false);
        }
    }
}
