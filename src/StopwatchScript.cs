/*
 * Counts a round down every frame and shows the remaining whole seconds. When they reach zero, it
 * ends the fruit-slicing round and checks whether the next level unlocks.
 */
using UnityEngine;
using UnityEngine.UI;

public class StopwatchScript : MonoBehaviour {

	public GameObject longPin;
	public GameObject shortPin;
	public Text timerText;
	public float speed;
	public float startingTime;
	public bool countdown;
	public static bool stopTimer;
	public static int finishTime;

	void Start () {
		stopTimer = false;
		finishTime = 0;
	}
	
	void Update () {
		if (!stopTimer) {
			startingTime -= Time.deltaTime;

			int displayTime = (int)startingTime;

			timerText.text = displayTime.ToString ();

			// The cast truncates, so when startingTime is 0.9, displayTime is already 0 and the
			// round ends here.
			if (displayTime <= 0) {
				TimeUp ();
				stopTimer = true;
			}
	}
}

	public void TimeUp(){
		if (Application.loadedLevelName == "MiniGameFruitSlice") {
			GameObject.Find ("FruitSpawner").GetComponent<FruitSpawner> ().enabled = false;
			GameObject.Find ("FruitSliceController").GetComponent<SpriteSlicer2DDemoManager> ().enabled = false;
			SpriteSlicer2DDemoManager.instance.UnlockLevelIfEnoughPoints ();
			return;
		}
	}
}
