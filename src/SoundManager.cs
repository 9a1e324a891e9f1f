/*
 * Plays menu, gameplay and tool sounds through assigned AudioSources and honors two static music
 * and sound switches restored from PlayerPrefs. Other scripts reach it through Instance, which
 * finds the scene object once and caches it, and Start keeps that object alive across scene loads
 * and destroys any later copy, such as the one a reloaded scene brings.
 * Each play call checks its switch and that a clip is assigned, so a missing clip is skipped
 * without error. Music stops through a per-frame fade coroutine, and the mute calls act on the
 * child AudioSources.
 */
using UnityEngine;
using System.Collections;

public class SoundManager : MonoBehaviour
{

	public AudioSource buttonClick;

	public AudioSource gameplayMusic;

	public AudioSource trashDropSound;
	public AudioSource raking;
	public AudioSource brooming;
	public AudioSource clipping;
	public AudioSource spraying;
	public AudioSource wiping;
	public AudioSource buttonClick2;
	public AudioSource particle;
	public AudioSource shoveling; 
	public AudioSource watering; 
	public AudioSource fertilizing; 
	public AudioSource reaping; 
	public AudioSource popUp; 
	public AudioSource alert;
	public AudioSource flowers;
	public AudioSource bomb;
	public AudioSource splashFruit;
	public AudioSource sliceFruit;



	/// <summary>
	/// 1 means on, and any other value turns that category off.
	/// </summary>
	public static int musicOn = 1;
	public static int soundOn = 1;


	public static bool forceTurnOff = false;

	private static SoundManager instance;

	public static SoundManager Instance
	{
		get
		{
			if (instance == null)
			{
				instance = FindObjectOfType(typeof(SoundManager)) as SoundManager;
			}
			return instance;
		}
	}
	

	void Start() 
	{
		if (Instance != this)
		{
			Destroy (gameObject);
			return;
		}
		DontDestroyOnLoad (gameObject);
		// Both values are read only when the SoundOn key exists, so a first launch keeps the
		// default of 1 for each.
		if (PlayerPrefs.HasKey ("SoundOn")) {
			musicOn = PlayerPrefs.GetInt ("MusicOn");
			soundOn = PlayerPrefs.GetInt ("SoundOn");
		}
			
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}


	//Sounds in menu
	public void Play_ButtonClick()
	{
		if (buttonClick.clip != null && soundOn == 1)
			buttonClick.Play ();
	}

	public void Play_GameplayMusic()
	{
		if (gameplayMusic.clip != null && musicOn == 1)
			gameplayMusic.Play ();
	}

	public void Stop_GameplayMusic()
	{
		if (gameplayMusic.clip != null && musicOn == 1)
			StartCoroutine (FadeOut (gameplayMusic, 0.005f));
	}
		


	//sounds in game
	public void PlaySound(AudioSource source)
	{
		if (source != null)
			if(source.clip != null && soundOn == 1)
				source.Play();
		Debug.Log("SoundPlay");
	}

	/// <summary>
	/// Each frame lowers the volume by the given step until it is exactly zero, which MoveTowards
	/// reaches without overshooting. With volume 1 and step 0.005 this takes 200 frames. The
	/// original volume is put back after Stop so the next Play is not silent.
	/// </summary>
	IEnumerator FadeOut(AudioSource sound, float step)
	{
		float originalVolume = sound.volume;
		while (sound.volume != 0) 
		{
			sound.volume = Mathf.MoveTowards (sound.volume, 0, step);
			yield return null;
		}
		sound.Stop ();
		sound.volume = originalVolume;

	}

	public void MuteAllSounds()
	{
		// Only direct children are visited, and each one is expected to carry an AudioSource.
		foreach (Transform child in transform)
		{
			child.GetComponent<AudioSource> ().mute = true;
		}
	}

	public void UnmuteAllSounds()
	{
		foreach (Transform child in transform)
		{
			child.GetComponent<AudioSource> ().mute = false;
		}
	}
}
