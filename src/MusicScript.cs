/*
 * Starts the music once and keeps that object across scene reloads; later copies never play.
 */
using UnityEngine;

public class MusicScript : MonoBehaviour {

	public static MusicScript instance = null;
	
	void Start () {
		if(instance == null) {
			instance = this;
			audio.Play();
			DontDestroyOnLoad(gameObject);
		} else {
			DestroyObject(gameObject);
		}
	}
}
