/*
 * Leaves the current level for Map by way of TransitionScene. It finishes a garden decoration
 * level first, stops the level timer and detaches GameManager's sceneLoaded handler. It then
 * copies the two inspector interstitial flags into GlobalVariables and records Map as the scene to
 * load.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;

public class BackToMapOnClick : MonoBehaviour, IPointerClickHandler
{
    public bool showBackInterStitial;
    public bool showCheckInterStitial;

    public void OnPointerClick(PointerEventData eventData)
    {
        SoundManager.Instance.PlaySound(SoundManager.Instance.buttonClick);
        if(GameManager.instance.levelType == LevelType.GardenDecoration)
        {
            GameManager.instance.FinishLevel(false);
        }

        GameManager.instance.StopTimerCoroutine();     
        // Unsubscribing before the load keeps onSceneLoaded from running for TransitionScene and
        // Map.
        SceneManager.sceneLoaded -= GameManager.instance.onSceneLoaded;

        if (showBackInterStitial)
        {
            GlobalVariables.showBackInterstitial = true;
        } else
        {
            GlobalVariables.showBackInterstitial = false;
        }

        if (showCheckInterStitial)
        {
            GlobalVariables.showCheckInterstitial = true;
        } else
        {
            GlobalVariables.showCheckInterstitial = false;
        }

        GlobalVariables.SceneToLoad = "Map";
        SceneManager.LoadScene("TransitionScene");
        
    }
}
