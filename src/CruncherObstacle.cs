/*
 * Runs a pair of closing walls that crush the player. StartObstacle parks each wall just outside
 * 90% of the play bounds and records that spot as its return point. Each wall's collision handler
 * reports contacts here, and Reconfigure sets the shared speed that both walls read each frame.
 */
using UnityEngine;
using System.Collections.Generic;

public class CruncherObstacle : ObstacleAbstract {

    public CruncherScript leftCruncher;
    public CruncherScript rightCruncher;
    public List<Collider> colliderList;

    [HideInInspector]
    public float speed;

    // Use this for initialization
    public override void StartObstacle() {
        leftCruncher.transform.position = new Vector3(
            gc.leftBound * 0.9f - leftCruncher.transform.localScale.x / 2,
            leftCruncher.transform.position.y,
            leftCruncher.transform.position.z);
        rightCruncher.transform.position = new Vector3(
                gc.rightBound * 0.9f + rightCruncher.transform.localScale.x / 2,
                rightCruncher.transform.position.y,
                rightCruncher.transform.position.z);
        leftCruncher.initialPosX = leftCruncher.transform.position.x;
        rightCruncher.initialPosX = rightCruncher.transform.position.x;
        Reconfigure(0);
    }

    // Update is called once per frame
    void Update() {}

    public void AddCollider(Collider col) {
        // The first wall to touch the player adds its collider. A contact while it is still listed
        // means both walls hold the player, so everything freezes, which also halts the walls, and
        // the game ends.
        if(colliderList.Contains(col) && col == gc.player.collider) {
            leftCruncher.rigidbody.constraints = RigidbodyConstraints.FreezeAll;
            rightCruncher.rigidbody.constraints = RigidbodyConstraints.FreezeAll;
            gc.player.rigidbody.constraints = RigidbodyConstraints.FreezeAll;
            if(gc.inGame) {
                audio.Play();
                gc.GameOver();
            }
        }else if(!colliderList.Contains(col) && col == gc.player.collider) {
            colliderList.Add(col);
        }
    }

    public void RemoveCollider(Collider col) {
        if(colliderList.Contains(col)) {
            colliderList.Remove(col);
        }
    }

    public override void Reconfigure(int score) {
        scoreIncrementer.used = false;
        // Each call shortens the crossing time by 0.05, down to half its start value; with
        // initialTime 1 and bounds -5 and 5, the first call gives time 0.95 and speed about 10.5.
        time = Mathf.Max(time - 0.05f, initialTime / 2);
        float distance = gc.rightBound - gc.leftBound;
        speed = distance / time;
    }
}
