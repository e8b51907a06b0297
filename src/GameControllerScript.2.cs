using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameControllerScript : MonoBehaviour {
    public VisibilityScript player;
    public ObstacleAbstract[] obstacles;
    public Text scoreText;
    public Text endScoreText;
    public Text highScoreText;
    public PauseMenuScript pauseMenu;
    private Queue<ObstacleAbstract> activeObstacles;
    private Queue<ObstacleAbstract> availableObstacles;
    private int currentScore;
    public float leftBound = -8;
    public float rightBound = 8;
    [HideInInspector]
    public bool inGame = true;

    void Start() {
        availableObstacles = new Queue<ObstacleAbstract>(obstacles.Length);
        foreach(ObstacleAbstract i in obstacles) {
            availableObstacles.Enqueue(i);
        }
        foreach(ObstacleAbstract o in availableObstacles) {
            o.gc = this;
        }
        activeObstacles = new Queue<ObstacleAbstract>();
    }

    void Update() {}

    public void ObstacleBecameInvisible(ObstacleAbstract obstacle) {
        if(inGame) {
            obstacle.gameObject.SetActive(false);
            availableObstacles.Enqueue(obstacle);
            ObstacleAbstract dequeued = activeObstacles.Dequeue();
            dequeued.Reset();
            activeObstacles.Enqueue(dequeued);
        }
    }

    public void IncrementScore() {
        currentScore++;
        scoreText.text = currentScore.ToString();
    }

    public void PlayerBecameInvisible() {
        GameOver();
    }

    public void StartGame() {
        currentScore = 0;
        scoreText.text = currentScore.ToString();
        inGame = true;
        player.transform.position = new Vector3(0, 13, 0);
        player.GetComponent<PlayerScript>().ResetVelocity();
        activeObstacles.Enqueue(availableObstacles.Dequeue());
        ObstacleAbstract dequeued = activeObstacles.Dequeue();
        dequeued.gameObject.SetActive(true);
        dequeued.transform.position = dequeued.initialPos;
        activeObstacles.Enqueue(dequeued);
    }

    public void GameOver() {
        endScoreText.text = scoreText.text;
        DisplayHighScore();
        pauseMenu.EaseIn();
        inGame = false;
    }

    void DisplayHighScore() {
        int high = PlayerPrefs.GetInt("highscore", 0);
        if(currentScore > high) {
            PlayerPrefs.SetInt("highscore", currentScore);
            PlayerPrefs.Save();
            high = currentScore;
        }
        highScoreText.text = high.ToString();
    }

    public void Quit() {
        Application.Quit();
    }
}
