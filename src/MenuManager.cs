/*
 * Sits on each scene's Canvas. It opens the scene's pop-ups through their Menu component, writes
 * the texts of the message pop-up, and asks the Android bridge for the interstitials that are
 * queued on sceneLoaded before a scene change.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MenuManager : MonoBehaviour
{
    public void ShowPopUpMenu(GameObject popUp)
    {
        popUp.SetActive(true);
        popUp.GetComponent<Menu>().IsOpen = true;
        SoundManager.Instance.PlaySound(SoundManager.Instance.popUp);
    }

    public void ShowPopUpMessage(string title, string message)
    {
        transform.Find("PopUps/PopUpMessage/AnimationHolder/Body/Title").GetComponent<Text>().text = title;
        ShowPopUpMessageCustomMessageText(message);
    }

    public void ShowPopUpMessageCustomMessageText(string message)
    {
        transform.Find("PopUps/PopUpMessage/AnimationHolder/Body/Message").GetComponent<Text>().text = message;
        ShowPopUpMenu(transform.Find("PopUps/PopUpMessage").gameObject);
    }

    /// <summary>
    /// Runs once, on the load that follows; by then this Canvas is gone, so it touches none of its
    /// own objects.
    /// </summary>
    public void ShowBackInterstitial(Scene scene, LoadSceneMode mode)
    {
        SceneManager.sceneLoaded -= ShowBackInterstitial;
        Constant.instance.changeState(GlobalVariables.BackInterStitialID);
    }

    public void ShowCheckInterstitial(Scene scene, LoadSceneMode mode)
    {
        SceneManager.sceneLoaded -= ShowCheckInterstitial;
        Constant.instance.changeState(GlobalVariables.CheckInterStitialID);
    }
}
