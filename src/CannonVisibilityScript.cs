/*
 * Reports the cannon leaving view so the controller can recycle it.
 */
using UnityEngine;

public class CannonVisibilityScript : MonoBehaviour {

	public CannonObstacle co;
	
	public void OnBecameInvisible() {
		co.gc.ObstacleBecameInvisible(co);
	}
}
