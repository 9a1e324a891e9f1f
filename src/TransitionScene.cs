/*
 * Waits 3 seconds, then queues any pending interstitial and level-start handlers on sceneLoaded
 * and loads GlobalVariables.SceneToLoad.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class TransitionScene : MonoBehaviour {


	void Start () {
		StartCoroutine (LoadScene ());
	}

	IEnumerator LoadScene()
	{
		yield return new WaitForSeconds (3f);

		// At most one interstitial is queued, and the back one takes precedence. Both flags are
		// then cleared so a later transition does not queue it again.
		if (GlobalVariables.showBackInterstitial) 
		{
			SceneManager.sceneLoaded += GameObject.Find ("Canvas").GetComponent<MenuManager> ().ShowBackInterstitial;
			Debug.Log ("Dodat ShowBackInterStitial na naredno load-ovanje scene!");
		} 
		else if (GlobalVariables.showCheckInterstitial) 
		{
			SceneManager.sceneLoaded += GameObject.Find ("Canvas").GetComponent<MenuManager> ().ShowCheckInterstitial;
			Debug.Log ("Dodat ShowCHECKInterStitial na naredno load-ovanje scene!");
		}
		GlobalVariables.showBackInterstitial = false;
		GlobalVariables.showCheckInterstitial = false;

		// Each subscribed handler runs when the next scene finishes loading.
		if (GlobalVariables.levelLoad) 
		{
			SceneManager.sceneLoaded += GameManager.instance.onSceneLoaded;
			}
		GlobalVariables.levelLoad = false;
		SceneManager.LoadScene(GlobalVariables.SceneToLoad);

	}
}
