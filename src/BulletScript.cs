/*
 * Destroys the bullet once it leaves the camera view. Hitting a rigidbody tagged Player plays the
 * hit sound, ends the game through gc and spawns an explosion in its place.
 */
using UnityEngine;

public class BulletScript : MonoBehaviour {

	public GameControllerScript gc;
	public ExplosionScript explosion;

	void Start () {
	}

	void Update () {
		//check if out of frame
		if (!renderer.isVisible) {
			OnBecameInvisible();
		}
	}

	void OnCollisionEnter(Collision col) {
		//if character is hit, trigger go loss and trigger explosion
		if (col.rigidbody != null && col.rigidbody.tag == "Player") {
			audio.Play();
			gc.GameOver ();

			Instantiate(explosion, transform.position, Quaternion.identity);
			Destroy(gameObject);
		}
	}

	//if out of frame destroy
	void OnBecameInvisible() {
		 Destroy(gameObject);
	}
}
