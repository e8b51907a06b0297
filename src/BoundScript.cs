/*
 * Places the left and right boundary objects at the screen-edge x values from the game controller,
 * then keeps this object at its starting vertical offset from the camera.
 */
using UnityEngine;

public class BoundScript : MonoBehaviour {

	public Transform left;
	public Transform right;

    public GameControllerScript gc;

	private float offsetY;

	/// <summary>
	/// Relies on gc's Awake having already filled in leftBound and rightBound.
	/// </summary>
	void Start () {
		left.position = new Vector3(gc.leftBound, left.position.y, left.position.z);
		right.position = new Vector3(gc.rightBound, right.position.y, right.position.z);

		offsetY = Camera.main.transform.position.y - transform.position.y;
	}

	void Update() {
		float targetY = Camera.main.transform.position.y - offsetY;
		transform.position = new Vector3(transform.position.x, targetY, transform.position.z);
	}
}
