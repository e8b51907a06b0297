/*
 * Keeps one instance alive across scene reloads. Each copy made by a later reload hands off to it
 * and removes itself, and the kept instance calls a native Android showAd method when the saved
 * game count is a multiple of three.
 */
using UnityEngine;
using System;

public class AdControllerScript : MonoBehaviour
{
	public static AdControllerScript instance = null;

	[HideInInspector]
	public event Action<bool> ShowAd;

	void Start ()
	{
		if(instance == null) {
			instance = this;
			DontDestroyOnLoad(gameObject);
		} else {
			instance.NewGameStarted();
			DestroyObject(gameObject);
		}
	}

	void NewGameStarted() {
		Debug.Log("NewGameStarted called");
		int gamesPlayed = PlayerPrefs.GetInt("games", 0);
		// Counts of 3, 6 and 9 show an ad; a count of 0 never does.
		if(gamesPlayed % 3 == 0 && gamesPlayed != 0) {
			Debug.Log("Showing Ad on Android");
			AndroidJavaClass unityActivity = new AndroidJavaClass("com.meltanex.newdroidup.UnityPlayerNativeActivity");
			unityActivity.CallStatic("showAd");
		}
	}
}
