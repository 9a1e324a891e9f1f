/*
 * Forwards timer pause and resume requests to GameManager.
 */
using UnityEngine;

public class TimerScript : MonoBehaviour {

	public void StopTimer()
	{
		GameManager.instance.StopTimerCoroutine ();
	}

	public void Continue()
	{
		GameManager.instance.StartTimer ();
	}

	
}
