/*
 * Fires a laser from the right bound toward a mirror at the left bound in a repeating cycle. Each
 * cycle lasts three times time. For the first third the beam is live: it raycasts each frame and
 * ends the game if the player is the first thing hit. For the other two thirds the line is hidden
 * and the emitter colour fades. Reconfigure shortens time, so the cycles speed up as the score
 * grows.
 */
using UnityEngine;

public class LaserObstacle : ObstacleAbstract {

    public GameObject laser;
    public GameObject mirror;
    public AudioClip laserHit;
    public AudioClip fizzle;
    public LineRenderer lr;
    public ParticleSystem laserEmitter;

    // Use this for initialization
    public override void StartObstacle() {
        laser.transform.position = new Vector3(
            gc.rightBound,
            laser.transform.position.y,
            laser.transform.position.z);
        mirror.transform.position = new Vector3(
            gc.leftBound,
            mirror.transform.position.y,
            mirror.transform.position.z);
        Reconfigure(0);
    }

    // Update is called once per frame
    void Update() {
        // With time 1, the beam fires while Time.time modulo 3 is below 1, then rests for two
        // seconds.
        if(Time.time % (time * 3) < time) {
            Ray ray = new Ray(laser.transform.position, mirror.transform.position - laser.transform.position);
            RaycastHit hitInfo;
            if(Physics.Raycast(ray, out hitInfo)) {
                if(hitInfo.collider.gameObject.tag == "Player") {
                    LaserHitPlayer();
                    laserEmitter.gameObject.transform.position = hitInfo.point;
                    laserEmitter.enableEmission = true;
                } else if(!audio.isPlaying && Time.timeScale == 1) {
                    audio.Stop();
                    audio.clip = fizzle;
                    audio.loop = true;
                    audio.Play();
                    laserEmitter.enableEmission = false;
                } else if(audio.isPlaying && Time.timeScale < 1 && audio.clip != laserHit) {
                    audio.Stop();
                    laserEmitter.enableEmission = true;
                } else {
                    laserEmitter.enableEmission = false;
                }
                lr.SetPosition(0, laser.transform.position);
                lr.SetPosition(1, hitInfo.point);
                lr.enabled = true;
                laser.renderer.material.color = lr.material.color;
            } else {
                Debug.Log("Laser didnt Hit");
            }
            laser.renderer.material.color = Color.red;
        } else {
            // The colour moves by 1/time per second in each channel, so a full one-unit change
            // takes time seconds.
            laser.renderer.material.color = Vector4.MoveTowards(laser.renderer.material.color, lr.material.color, 1 / time * Time.deltaTime);
            lr.enabled = false;
            if(audio.isPlaying && audio.clip != laserHit) {
                audio.Stop();
            }
        }
    }

    public void CreateLaser() {

    }

    public override void Reconfigure(int score) {
        scoreIncrementer.used = false;
        time = Mathf.Max(time - 0.08f, initialTime / 2);
    }

    public void LaserHitPlayer() {
        if(gc.inGame) {
            audio.Stop();
            // Switching to the non-looping hit clip lets the rest-phase check leave it playing to
            // the end.
            audio.clip = laserHit;
            audio.loop = false;
            audio.Play();
            gc.GameOver();
        }
    }
}
