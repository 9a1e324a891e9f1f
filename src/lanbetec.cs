/*
 * lanbetec button handlers log a message and forward to Constant.instance for its more-games, exit
 * and clickYS actions.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class lanbetec : MonoBehaviour{

	void Start () {
		
	}
	public void More(){
		Debug.Log ("jumpGame");
		Constant.instance.moreGame ();
	}
	public void Close()
	{
		Debug.Log ("exit");
		Constant.instance.exit ();
	}
	public void Privacy()
	{
		Debug.Log ("clickYS");
		Constant.instance.clickYS ();
	}
}
