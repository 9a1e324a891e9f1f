/*
 * Forwards success callbacks for rewarded videos and purchases to Constant's events, and stays
 * alive across scene loads so it can still receive them.
 */
using UnityEngine;
using UnityEngine.Events;

public class RewardNode : MonoBehaviour {

    // Use this for initialization
    void Start () {
        DontDestroyOnLoad(this);
    }
	public void RewardSuccess(){
		Constant.instance.rewardEvent.Invoke();
    }
    public void buySuccess()
    {
        Constant.instance.orderEvent.Invoke();
    }
	/// <summary>
	/// Exercises the reward path with an empty listener and video 0; test2 does the same for pay.
	/// </summary>
	void test(){
		Constant.instance.rewardEvent.RemoveAllListeners();
        Constant.instance.rewardEvent.AddListener(() =>
        {    
            return;
        });
        Constant.instance.openVideo(0);
	}
	void test2(){
		Constant.instance.orderEvent.RemoveAllListeners();
        Constant.instance.orderEvent.AddListener(() =>
        {    
            return;
        });
        Constant.instance.pay(0);
	}
}
