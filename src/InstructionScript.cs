/*
 * Makes the instruction image fully opaque each time the object is enabled, fades its alpha every
 * frame, and deactivates the object once alpha drops below 0.05.
 */
using UnityEngine;
using UnityEngine.UI;

public class InstructionScript : MonoBehaviour {

	public Image thisImage;

	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		thisImage.color = Color.Lerp(thisImage.color, new Color(255,255,255,0), 1*Time.deltaTime);
		if (thisImage.color.a < 0.05) {
			this.gameObject.SetActive(false);
		}
	}

	void OnEnable () {
		thisImage.color = Color.white;
	}
}
