/*
 * Bridges the game to its Android host activity and keeps one shared instance that other scripts
 * reach through the static field. Each query returns a fixed answer in test mode. Otherwise, on
 * Android, it asks the current activity over JNI and caches the answer in the matching field; on
 * other platforms it returns that field's inspector value. Purchases and rewarded videos report
 * success through orderEvent and rewardEvent, so callers add listeners first and then call pay or
 * openVideo.
 */
using UnityEngine;
using UnityEngine.Events;

public class Constant : MonoBehaviour {
	/// <summary>
	/// Points at the first Constant to wake; a later copy does not replace it.
	/// </summary>
	public static Constant instance;
	//测试，单机，未知环境
    public bool isTest = true;

    public bool bAdProj = true;
    public bool bReward = true;

    public int nStatus;
	//购买-用于计费
	public bool bOrder = false;

    public string sChannel = "xiaomi";
    public int nAge = 8;
    /// <summary>
    /// Invoked on reward success, either right away by openVideo or later through
    /// RewardNode.RewardSuccess.
    /// </summary>
    public UnityEvent rewardEvent;
    public UnityEvent orderEvent;
    /// <summary>
    /// Creates the events if the inspector left them null, so AddListener and Invoke always have an
    /// object to work on.
    /// </summary>
    void Awake() {
        Debug.Log("Constant Start");
		if (instance == null) {
			instance = this;
		}
		if (rewardEvent == null) {
			rewardEvent = new UnityEvent();
		}
        if (orderEvent == null) {
            orderEvent = new UnityEvent();
        }
    }
    /// <summary>
    /// Looks up UnityPlayer.currentActivity on every call; this only works on Android, which is why
    /// every caller checks the platform first.
    /// </summary>
    public AndroidJavaObject getAndroidJo()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        return jo;
    }

    public void androidJni(string name)
    {
        getAndroidJo().Call(name);
    }

    //健康页验证
    public int getStatus()
    {
        // Test mode reports status 0 without touching nStatus.
        if (isTest)
        {
            return 0;
        }
        Debug.Log("getStatus" + nStatus);
        // Off Android the inspector value of nStatus is returned as is; the other getters follow
        // the same pattern.
        if (Application.platform == RuntimePlatform.Android)
        {
            nStatus = getAndroidJo().Call<int>("getStatus");
        }
        return nStatus;
    }
    //小游戏是否在采买小游戏包中
    public bool getAdProj()
    {
        if (isTest)
        {
            return false;
        }
        Debug.Log("getAdProj" + bAdProj);
        if (Application.platform == RuntimePlatform.Android)
        {
            bAdProj = getAndroidJo().Call<bool>("getAdProj");
        }
        return bAdProj;
    }
    //奖励是否校验
    public bool getReward()
    {
        if (isTest)
        {
            return false;
        }
        Debug.Log("getReward：" + bReward);
        if (Application.platform == RuntimePlatform.Android)
        {
            bReward = getAndroidJo().Call<bool>("getReward");
        }
        return bReward;
    }

	//是否有计费功能
	public bool getOrder() 
	{
		if (isTest) 
		{
			return false;
		}
		Debug.Log("getOrder：" + bOrder);
		if (Application.platform == RuntimePlatform.Android) 
		{
			bOrder = getAndroidJo().Call<bool>("getOrder");
		}
		return bOrder;
	}
    public string getChannel()
    {
        // Health also treats 'none' as a channel that skips the health notice.
        if (isTest)
        {
            return "none";
        }
        Debug.Log("getChannel：" + sChannel);
        if (Application.platform == RuntimePlatform.Android)
        {
            sChannel = getAndroidJo().Call<string>("getChannel");
        }
        return sChannel;
    }
    public int getAge()
    {
        if (isTest)
        {
            return 18;
        }
        Debug.Log("getAge：" + nAge);
        if (Application.platform == RuntimePlatform.Android)
        {
            nAge = getAndroidJo().Call<int>("getAge");
        }
        return nAge;
    }

    public void pay(int num)
    {
		// Success fires synchronously here, so orderEvent listeners must be added before pay is
		// called.
		if (isTest) 
		{
            instance.orderEvent.Invoke();
            return;
        }
    	Debug.Log("pay" + num);
        if (Application.platform == RuntimePlatform.Android)
        {
            // No event fires during this call; orderEvent is raised when RewardNode.buySuccess is
            // later called.
            getAndroidJo().Call("pay", num);
        } else {
            instance.orderEvent.Invoke();
        }
    }

    public void openVideo(int num)
    {
        if (isTest)
        {
            // As with pay, rewardEvent fires at once here, so listeners must already be
            // registered.
            instance.rewardEvent.Invoke();
            return;
        }
        Debug.Log("openVideo" + num);
        if (Application.platform == RuntimePlatform.Android)
        {
            getAndroidJo().Call("openVideo", num);
        }
        else
        {
            instance.rewardEvent.Invoke();
        }
    }

    public void changeState(int num)
    {
		if (isTest) {
            return;
        }
        Debug.Log("changeState" + num);
        if (Application.platform == RuntimePlatform.Android)
        {
            getAndroidJo().Call("changeState", num);
        }
    }

    public void exit()
    {
        if (isTest) {
            Application.Quit();
            return;
        }
        Debug.Log("exit");
        if (Application.platform == RuntimePlatform.Android)
        {
            androidJni("exit");
        }
    }

    public void moreGame()
    {
		if (isTest) {
            return;
        }
        Debug.Log("moreGame");
        if (Application.platform == RuntimePlatform.Android)
        {
            androidJni("moreGame");
        }
    }

    public void clickYS()
    {
		if (isTest) {
            return;
        }
        Debug.Log("clickYS");
        if (Application.platform == RuntimePlatform.Android)
        {
            androidJni("clickYS");
        }
    }
	public void showTip(string s)
    {
		if (isTest) {
            return;
        }
        Debug.Log("showTip：" + s);
        if (Application.platform == RuntimePlatform.Android)
        {
            getAndroidJo().Call("showTip", s);
        }
    }

	public void openNativeIcon(int num)
    {
		if (isTest) {
            return;
        }
        Debug.Log("openNativeIcon" + num);
        if (Application.platform == RuntimePlatform.Android)
        {
            getAndroidJo().Call("openNativeIcon", num);
        }
    }
	public void closeNativeIcon()
    {
		if (isTest) {
            return;
        }
        Debug.Log("closeNativeIcon");
        if (Application.platform == RuntimePlatform.Android)
        {
            getAndroidJo().Call("closeNativeIcon");
        }
    }
}
