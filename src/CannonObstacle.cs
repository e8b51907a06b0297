/*
 * Fires bullets from the muzzle every time seconds, and shortens that interval by 0.1 each time
 * the controller recycles the cannon, never below half the starting interval. StartObstacle must
 * run first: it moves the cannon to the right screen edge, starts the firing loop and records the
 * starting interval.
 */
using UnityEngine;
using System.Collections;

public class CannonObstacle : ObstacleAbstract
{
	public GameObject cannon;
	public GameObject muzzle;
	public BulletScript bulletPrefab;
	public float bulletSpeed;

	//starts coroutine - given that its an obstacle, probably a different method can be used
	IEnumerator FireCoroutine ()
	{
        //waiting for the interval which has been set somewhere else
		yield return new WaitForSeconds (time);
		//if the timescale is not at pause, fire bullet

		if (Time.timeScale == 1) {
			// Firing needs timeScale to be exactly 1, so no shots happen while paused or during
			// the resume slow-down, though the loop keeps running.
			FireBullet ();
		}

		//recursive coroutine - restart the coroutine again
		StartCoroutine (FireCoroutine ());
	}

	void FireBullet ()
	{
		//instantiate
		BulletScript clone = Instantiate(bulletPrefab, muzzle.transform.position, muzzle.transform.rotation) as BulletScript;

		//set it's velocity as the 'forward' direction of the muzzle
		clone.rigidbody.velocity = bulletSpeed * muzzle.transform.up;
		clone.gc = gc;

		//sound FX
		audio.Stop ();
		audio.Play ();
	}

	//prep to use this obstacle again (after character leaves scene)
	public override void Reconfigure (int score)
	{
        //obstacle abstract - can be incremented again
		scoreIncrementer.used = false;

		//reduce time (difficulty) until it reaches the minimum time
		time = Mathf.Max(initialTime / 2.0f, time - .1f);
	}

    //starts the cannon behaviour
	public override void StartObstacle ()
	{
        //positions cannon at right edge of screen
		cannon.transform.position = new Vector3 (gc.rightBound, cannon.transform.position.y, cannon.transform.position.z);
		StartCoroutine (FireCoroutine ());
		// The floor in Reconfigure is half of this value. For example, 2 seconds drops to 1.9, 1.8
		// and so on, stopping at 1.0.
		initialTime = time;

	}
}
