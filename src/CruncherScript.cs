/*
 * Moves one wall in toward the centre and back out, at the speed its obstacle sets. It moves only
 * while its rigidbody constraints equal the set stored in Start, so freezing all axes stops it.
 * Contacts are forwarded to the obstacle.
 */
using UnityEngine;

public class CruncherScript : MonoBehaviour {

    public CruncherObstacle co;
    public float initialPosX;
    private float destinationPosX;
    private bool movingIn = true;

    private RigidbodyConstraints constraints;

    // Use this for initialization
    void Start() {
        // The target puts the wall's inner edge at x = 0: a wall of width 2 on the left aims its
        // centre at -1.
        destinationPosX = transform.position.x < 0 ? -transform.localScale.x / 2 : transform.localScale.x / 2;
        constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ;
    }

    // Update is called once per frame
    void Update() {
        if(rigidbody.constraints == constraints) {
            if(movingIn) {
                float newPosX = Mathf.MoveTowards(
                    transform.position.x,
                    destinationPosX,
                    co.speed * Time.deltaTime);
                transform.position = new Vector3(
                    newPosX,
                    transform.position.y,
                    transform.position.z);
            } else {
                // The retreat runs at half the closing speed, and on reaching initialPosX the wall
                // starts closing again.
                float newPosX = Mathf.MoveTowards(
                    transform.position.x,
                    initialPosX,
                    (co.speed / 2) * Time.deltaTime);
                transform.position = new Vector3(
                    newPosX,
                    transform.position.y,
                    transform.position.z);
                if(transform.position.x == initialPosX) {
                    movingIn = true;
                }
            }
        }
    }

    void OnCollisionEnter(Collision col) {
        if(!co.audio.isPlaying && co.gc.inGame) {
            co.audio.Play();
        }
        // Hitting the other wall reverses direction; any other contact goes to the obstacle's
        // crush check.
        if(col.collider.tag == "Cruncher" && co.gc.inGame) {
            movingIn = false;
        }else {
            co.AddCollider(col.collider);
        }
    }

    void OnCollisionExit(Collision col) {
        co.RemoveCollider(col.collider);
    }

    void OnBecameInvisible() {
        co.gc.ObstacleBecameInvisible(co);
    }
}
