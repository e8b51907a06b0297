/*
 * Slides back and forth between two inset points and explodes when the player hits it.
 * StartObstacle must set the turn points before calling Reconfigure, because speed is derived from
 * their gap. The hum plays only at normal time scale and stops while time is slowed.
 */
using UnityEngine;

public class ExplosiveObstacle : ObstacleAbstract {

    public ExplosionScript explosion;
    
    private float speed;
    private float leftX;
    private float rightX;
    private bool movingLeft = true;

    // Use this for initialization
    public override void StartObstacle() {
        // The turn points sit one object width inside each bound.
        leftX = gc.leftBound + transform.localScale.x;
        rightX = gc.rightBound - transform.localScale.x;
        Reconfigure(0);
    }

    // Update is called once per frame
    void Update() {
        if(!audio.isPlaying && Time.timeScale == 1) {
            audio.Play();
        }else if(audio.isPlaying && Time.timeScale < 1) {
            audio.Stop();
        }
        if(movingLeft) {
            // MoveTowards lands exactly on leftX, so the equality check reliably flips direction.
            float newPos = Mathf.MoveTowards(transform.position.x, leftX, speed * Time.deltaTime);
            transform.position = new Vector3(newPos, transform.position.y, transform.position.z);
            if(transform.position.x == leftX) {
                movingLeft = false;
            }
        } else {
            float newPos = Mathf.MoveTowards(transform.position.x, rightX, speed * Time.deltaTime);
            transform.position = new Vector3(newPos, transform.position.y, transform.position.z);
            if(transform.position.x == rightX) {
                movingLeft = true;
            }
        }
    }

    public override void Reconfigure(int score) {
        scoreIncrementer.used = false;
        time = Mathf.Max(time - 0.05f, initialTime / 2);
        // With bounds -5 and 5 and width 1, the gap is 8; time 2 gives speed 4.
        float distance = rightX - leftX;
        speed = distance / time;
    }

    void OnCollisionEnter(Collision col) {
        if(col.rigidbody.tag == "Player") {
            Instantiate(explosion, transform.position, Quaternion.identity);
            col.rigidbody.AddExplosionForce(1000, transform.position, 10);
            if(gc.inGame) {
                gc.GameOver();
            }
            // The obstacle hides itself after exploding; Reset reactivates it.
            this.gameObject.SetActive(false);
        }
    }

    public void OnBecameInvisible() {
        gc.ObstacleBecameInvisible(this);
    }
}
