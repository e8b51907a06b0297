/*
 * Launches the player's ragdoll on each click during play, when the pointer is not over the UI and
 * time is running. The click's horizontal position sets the launch angle. Every child rigidbody
 * gets the same velocity, and ResetVelocity stops them all.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class PlayerScript : MonoBehaviour {

    public GameControllerScript gc;
    public float velocity;
    private Rigidbody[] bodyParts;
    public EventSystem es;
    public ParticleSystem boost;
    private bool firstClick = true;

    // Use this for initialization
    void Start() { 
        bodyParts = GetComponentsInChildren<Rigidbody>();
    }

    // Update is called once per frame
    void Update() {
        if(Input.GetMouseButtonDown(0) && 
            gc.inGame && 
            !EventSystem.current.IsPointerOverGameObject() &&
            Time.timeScale > 0) 
        {
            float theta;
            if(Input.mousePosition.x > Screen.width / 2f) {
                // Both branches equal acos((x - w/2)/(w/2)): 0 at the right edge, π/2 at the
                // centre, π at the left edge.
                theta = Mathf.Acos((Input.mousePosition.x - Screen.width / 2f) / (Screen.width / 2f));
            } else {
                theta = Mathf.PI - Mathf.Acos((Screen.width / 2f - Input.mousePosition.x) / (Screen.width / 2f));
            }
            // This squeezes the range to π/4..3π/4 radians: a centre click launches straight up
            // and an edge click at 45 degrees.
            theta = (theta + Mathf.PI) / 2 - Mathf.PI / 4;
            Vector3 newVelocity = Quaternion.EulerAngles(0, 0, theta) * new Vector3(velocity, 0, 0);
            if(firstClick) {
                // Children are switched to non-kinematic so that physics moves them.
                foreach(Rigidbody r in bodyParts) {
                    r.isKinematic = false;
                }
            }
            foreach(Rigidbody r in bodyParts) {
                r.velocity = newVelocity;
                r.angularVelocity = new Vector3(newVelocity.x, newVelocity.x, newVelocity.x);
            }
            rigidbody.velocity = newVelocity;
            boost.Emit(10);
            audio.Play();
        }
    }

    public void ResetVelocity() {
        foreach(Rigidbody r in bodyParts) {
            r.velocity = Vector3.zero;
            r.angularVelocity = Vector3.zero;
        }
    }
}
