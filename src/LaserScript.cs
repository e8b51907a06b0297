using UnityEngine;

public class LaserScript : MonoBehaviour {

    public LaserObstacle lo;

    // Use this for initialization
    void Start() {

    }

    // Update is called once per frame
    void Update() {

    }
    void OnBecameInvisible() {
        lo.gc.ObstacleBecameInvisible(lo);
    }
}
