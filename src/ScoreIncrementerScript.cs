/*
 * Scores one point per pass: the first player trigger plays a sound and increments the score, then
 * used blocks repeats until the obstacle's Reconfigure clears it.
 */
using UnityEngine;

public class ScoreIncrementerScript : MonoBehaviour {

    public ObstacleAbstract oa;
    [HideInInspector]
    public bool used = false;

    public void OnTriggerEnter(Collider col) {
        if(col.gameObject.tag == "Player" && !used) {
            audio.Play();
            oa.gc.IncrementScore();
            used = true;
        }
    }
}
