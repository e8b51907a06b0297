/*
 * Moves the background as a parallax layer: its target height is its starting height plus the
 * camera's climb since start times speedFactor, and each late frame it eases a fraction t of the
 * way there.
 */
using UnityEngine;

public class BackgroundScript : MonoBehaviour {

	public Camera mainCamera;
	public LayerMask backgroundLayer;	
	public float t;
	public float speedFactor;

	private float initialYBackground;
	private float initialYCamera;
	private float offsetY;

	void Start () {
		initialYBackground = transform.position.y;
		initialYCamera = mainCamera.transform.position.y;
	}

	void LateUpdate () {
		// Example: with speedFactor 0.5, a camera 10 units above its start gives a target 5 units
		// above the background's start.
		float targetPositionY = initialYBackground + (mainCamera.transform.position.y - initialYCamera) * speedFactor;
		transform.position = Vector3.Lerp(transform.position, new Vector3(transform.position.x, targetPositionY, transform.position.z),t);
	}

	public void Reset() {
		transform.position = new Vector3(transform.position.x, initialYBackground, transform.position.z);
	}
}
