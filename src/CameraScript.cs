/*
 * Makes the camera follow its target upward only and ties the background hue to height, so the hue
 * runs through its full range every 100 units of climb.
 */
using UnityEngine;

public class CameraScript : MonoBehaviour {

	public Transform followTransform;

	void Start() {
		//initialize the camera color, before any changes
		HSBColor color = HSBColor.FromColor (Camera.main.backgroundColor);
		// Example: a height of 250 gives 250 / 100 % 1 = 0.5, a mid-range hue.
		color.h = transform.position.y / 100 % 1;
		color.s = 1;
		color.b = 1;
		Camera.main.backgroundColor = color.ToColor ();
	}

	void Update () {
		float y;
		// Taking the larger height means the camera never moves down when the target falls.
		if (followTransform.position.y > transform.position.y)
			y = followTransform.position.y;
		else
			y = transform.position.y;

		if (y != transform.position.y) {
			Debug.Log ("Changing color");
			HSBColor color = HSBColor.FromColor (Camera.main.backgroundColor);
			color.h = y / 100 % 1;
			Camera.main.backgroundColor = color.ToColor ();
		}

		transform.position = Vector3.Lerp (new Vector3 (transform.position.x, y, transform.position.z), transform.position, 0.5f * Time.deltaTime);		
	}
}
