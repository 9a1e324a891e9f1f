/*
 * Shows the health notice for three seconds before loading Splash, or hides it and loads Splash at
 * once for the channels 'none', 'overseas' and 'hwedu'. It also saves 'lang' as 'en' for
 * 'overseas' and 'zh' otherwise.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Health : MonoBehaviour
{
    public GameObject health;
    // Use this for initialization
    void Start()
    {
		if (Constant.instance.getChannel() == "none" || Constant.instance.getChannel() == "overseas" || Constant.instance.getChannel() == "hwedu")
		{
			health.active = false;
			DownHealth();
		}
		else
		{
			health.active = true;
			Invoke("DownHealth", 3f);
		}
		if (Constant.instance.getChannel() == "overseas")
		{
			PlayerPrefs.SetString("lang", "en");
		}
		else {
            PlayerPrefs.SetString("lang", "zh");
		}
       
    }

    void DownHealth()
    {
        SceneManager.LoadScene("Splash");
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Runs once after the first scene loads, so every launch starts in the health scene.
    /// </summary>
    [RuntimeInitializeOnLoadMethod]
    static void Initialize()
    {
        string sceneName = "health";
        if (SceneManager.GetActiveScene().name.Equals(sceneName)) { return; }
        else
        {
            SceneManager.LoadScene(sceneName);
        }
    }
}
