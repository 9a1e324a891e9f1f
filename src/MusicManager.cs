/*
 * Keeps the music switch in PlayerPrefs key 'music', 1 for on and 0 for off, with 1 as the
 * default. Every frame it applies the switch to the global listener volume and to the on/off
 * images. setMusic only writes the key, and the next Update shows the change.
 */
using UnityEngine;
using UnityEngine.UI;

public class MusicManager : MonoBehaviour {
    public GameObject music_on;
    public GameObject music_off;
    // Use this for initialization
    void Awake () {
        if (PlayerPrefs.HasKey("music") == false)
        {
            PlayerPrefs.SetInt("music", 1);
        }
        
    }
    void Start () {
       
    }
	
	// Update is called once per frame
	void Update () {
        if (PlayerPrefs.GetInt("music") == 1)
        {
            AudioListener.volume = 1;
            music_on.SetActive(true);
            music_off.SetActive(false);
        }else if ((PlayerPrefs.GetInt("music") == 0))
        {
            AudioListener.volume = 0;
            music_on.SetActive(false);
            music_off.SetActive(true);
        }
        
    }

    public void setMusic(int num)
    {
        
        PlayerPrefs.SetInt("music", num);
        

    }
}
