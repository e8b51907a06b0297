/*
 * Runs one play session per scene load: it measures the screen edges in Awake, keeps the score and
 * the saved high score, recycles obstacles left behind the player and drives start, pause, resume,
 * game over and reset. Play stays frozen at timeScale 0 until GameStart, and a reset reloads the
 * scene, so these fields start afresh each game and only the 'games' and 'highscore' preferences
 * carry over.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public partial class GameControllerScript : MonoBehaviour
{
	public LayerMask backgroundLayer;

	public CameraScript camera;
	public PlayerScript player;
	public BackgroundScript backGround;

	public Text scoreText;
	public Text highScoreText;
	public Text gameoverText;

	public Image overlay;
	public FeedBackScript feedBackDialog;
	public MenuScript menu;
	public InstructionScript instructions;

	public ObstacleAbstract[] obstacles;

	private float lastY;

	[HideInInspector]
	public float distanceBetweenObstacles;

	[HideInInspector]
	public float leftBound;

	[HideInInspector]
	public float rightBound;

	private bool uiPulsing = false;

	[HideInInspector]
	public bool inGame = false;

	private int score = 0;
	private int highScore = 0;

	private Color destColor = Color.white;

	void Awake ()
	{
		//determine the left bound position
		RaycastHit hit;
		// Casts a ray through the left screen edge at mid-height and takes the hit's world x as
		// the left bound; if nothing is hit, the bound stays 0.
		if (Physics.Raycast (camera.camera.ScreenPointToRay (new Vector3 (0, Screen.height / 2f, 0)), out hit, Mathf.Infinity, backgroundLayer)) {
			leftBound = hit.point.x;
		} else {
			Debug.Log ("Left Bound couldnt be positioned");
		}

		//determine the right bound position
		if (Physics.Raycast (camera.camera.ScreenPointToRay (new Vector3 (Screen.width, Screen.height / 2f, 0)), out hit, Mathf.Infinity, backgroundLayer)) {
			rightBound = hit.point.x;
		} else {
			Debug.Log ("Right Bound couldnt be positioned");
		}

		//initialize the position left for an obstacle to generate
		lastY = obstacles [obstacles.Length - 1].transform.position.y;
		distanceBetweenObstacles = obstacles [obstacles.Length - 1].transform.position.y - obstacles [obstacles.Length - 2].transform.position.y;
	}

	void Start ()
	{
		//fade in the screen
		overlay.color = new Color(overlay.color.r, overlay.color.g, overlay.color.b, 1f);
		// The fade ignores timeScale, so it still runs while the game is frozen below.
		overlay.CrossFadeAlpha (0f, 0.25f, true);

		//checking highscore		
		highScore = PlayerPrefs.GetInt ("highscore", 0);
		highScoreText.text = highScore.ToString ("0000");

		//wait for player input
		Time.timeScale = 0;

		//checking for ad showing
		int gamesPlayed = PlayerPrefs.GetInt ("games", 0) + 1;
		PlayerPrefs.SetInt ("games", gamesPlayed);
		PlayerPrefs.Save ();
		Debug.Log (gamesPlayed);

		//checking for the dialog showing
		if (gamesPlayed % 9 == 0 && PlayerPrefs.GetInt ("showReview") != 1) {
			// On every ninth game, unless the review preference is 1, the feedback dialog eases
			// in; GameStart eases it out again.
			feedBackDialog.EaseIn ();
		}
	}

	void Update ()
	{
		//flash white to red text - UI stuff
		if (uiPulsing) {
			// While pulsing, the three texts move toward the target colour, and the target flips
			// between white and red each time the score text reaches it.
			if (scoreText.color == destColor && destColor == Color.white) {
				destColor = Color.red;
			} else if (scoreText.color == destColor && destColor == Color.red) {
				destColor = Color.white;
			} 

			scoreText.color = Vector4.MoveTowards (scoreText.color, destColor, 7 * Time.deltaTime);
			highScoreText.color = Vector4.MoveTowards (highScoreText.color, destColor, 7 * Time.deltaTime);
			gameoverText.color = Vector4.MoveTowards (gameoverText.color, destColor, 7 * Time.deltaTime);
			
		} else { //fade back to normal color -UI stuff
			scoreText.color = Color.Lerp (scoreText.color, Color.white, 1 * Time.deltaTime);
			highScoreText.color = Color.Lerp (highScoreText.color, Color.white, 1 * Time.deltaTime);
			gameoverText.color = Color.Lerp (gameoverText.color, Color.white, 1 * Time.deltaTime);	
		}
	}

	public void ObstacleBecameInvisible(ObstacleAbstract obstacle) {
		if (player == null) {
			return;
		}

		if (obstacle.transform.position.y < player.transform.position.y) {
			// Only obstacles below the player are moved, one gap above the highest. For example,
			// lastY 20 and a gap of 5 place it at 25 and the next one at 30.
			obstacle.transform.position = new Vector3 (obstacle.transform.position.x, lastY += distanceBetweenObstacles, obstacle.transform.position.z);
			obstacle.Reconfigure (score);
		}
	}

	//called when player 'hits' game level boundaries
	public void PlayerBecameInvisible ()
	{
		if (inGame)
			GameOver ();
	}

	public void IncrementScore ()
	{
		score++;
		// Pads to four digits, so 7 shows as 0007; the red set next fades back to white in Update
		// unless pulsing is on.
		scoreText.text = score.ToString ("0000");

		//flash ui red - UI STUFF
		scoreText.color = Color.red;

		if (score > highScore) {
			updateHighscore ();
		}
	}

	public void updateHighscore ()
	{
		//UI STUFF
		uiPulsing = true;
		gameoverText.text = "New Highscore!";
		highScore = score;
		highScoreText.text = highScore.ToString ("0000");
		highScoreText.color = Color.red;

		// Once the record is beaten, every further point rewrites and saves it, and pulsing stays
		// on for the rest of the scene.
		PlayerPrefs.SetInt ("highscore", highScore);
		PlayerPrefs.Save ();
	}

	//full game start - called when player presses play button
	public void GameStart ()
	{
		feedBackDialog.EaseOut ();
		instructions.gameObject.SetActive (true);
		Time.timeScale = 1;
		inGame = true;
	}

	public void GamePause ()
	{
		// MenuScript treats timeScale 0 as paused and 1 as running, and the cannons fire only at
		// 1.
		Time.timeScale = 0;
	}

	public void GameResume ()
	{
       StartCoroutine(ResumeCoroutine());
	}

    //used during game - if hit go to game over menu (no GameReset())
	public void GameOver ()
	{
		inGame = false;
		Debug.Log ("Game Over called");
		menu.EaseGameOverIn ();
	}

	public void GameReset ()
	{
		inGame = false;

		float duration = 0.25f;
		overlay.CrossFadeAlpha (1f, duration, true);

		// OnResetClicked sets timeScale to 1 first, so the scaled wait in GameFadeOut really
		// elapses before the scene reloads.
		StartCoroutine (GameFadeOut (duration));
	}

	public IEnumerator GameFadeOut (float duration)
	{
		yield return new WaitForSeconds (duration);
		Application.LoadLevel (Application.loadedLevel);
	}

    //resume coroutine to prevent bug where bird barely moving
	public IEnumerator ResumeCoroutine ()
	{
		//set the time to a low spot (and wait because unity does weird things)
		Time.timeScale = 0.0001f;
		// WaitForSeconds counts scaled time, so at this scale the wait lasts about one real
		// second.
		yield return new WaitForSeconds (.0001f);
		
		//reset the velocity (since knowingly low timescale can cause issues)
		player.ResetVelocity ();

		//reset the time
		Time.timeScale = 1;
	}
}
