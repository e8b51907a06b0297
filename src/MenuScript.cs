/*
 * Slides the main, pause and game-over panels sideways. The Ease methods only set each panel's
 * target x, and Update moves every panel toward its target using real elapsed time, so the panels
 * keep moving while timeScale is 0. Button handlers and the back key turn into
 * GameControllerScript calls, and timeScale is read as the pause state.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuScript : MonoBehaviour
{
	public GameControllerScript gc;
	public Image mainMenu;
	public Image gameOverMenu;
	public Image pauseMenu;

	private float speed;
	private float realTimeLastFrame;

	private float mainMenuDestX;
	private float pauseMenuDestX = -2.5f * Screen.width;
	private float gameOverMenuDestX = -2.5f * Screen.width;

	void Start ()
	{
		// This is four screen widths per second, so a panel parked 2.5 widths off-screen slides in
		// over about 0.6 seconds.
		speed = Screen.width * 4;

		pauseMenu.rectTransform.anchoredPosition = new Vector2 (-2.5f * Screen.width, pauseMenu.rectTransform.anchoredPosition.y);
		gameOverMenu.rectTransform.anchoredPosition = new Vector2 (-2.5f * Screen.width, gameOverMenu.rectTransform.anchoredPosition.y);
	}

	void Update ()
	{
		//listener for when back button is hit
		if (Input.GetKeyDown (KeyCode.Escape)) {
			// Escape is the Android back button; it plays the click sound and toggles pause like
			// the pause button.
			audio.Play ();
			OnPauseClicked ();
		}

		//calculate the time since last frame for harmonious movement
		float timeSinceLastFrame = Time.realtimeSinceStartup - realTimeLastFrame;
		
		//set the last frame time
		realTimeLastFrame = Time.realtimeSinceStartup;

		//needed so that the motion is seamless
		mainMenu.rectTransform.anchoredPosition = Vector2.MoveTowards (mainMenu.rectTransform.anchoredPosition, new Vector2 (mainMenuDestX, mainMenu.rectTransform.anchoredPosition.y), speed * timeSinceLastFrame);
		pauseMenu.rectTransform.anchoredPosition = Vector2.MoveTowards (pauseMenu.rectTransform.anchoredPosition, new Vector2 (pauseMenuDestX, pauseMenu.rectTransform.anchoredPosition.y), speed * timeSinceLastFrame);
		gameOverMenu.rectTransform.anchoredPosition = Vector2.MoveTowards (gameOverMenu.rectTransform.anchoredPosition, new Vector2 (gameOverMenuDestX, gameOverMenu.rectTransform.anchoredPosition.y), speed * timeSinceLastFrame);
	}

	//OnApplicationPause called when home button clicked
	public void OnApplicationPause (bool paused)
	{
		// Pauses only a running game when the app goes to the background. On return, paused is
		// false, nothing changes and the pause menu stays shown.
		Debug.Log ("OnApplicationPause called with parameter: " + paused);

		//if time is NOT 0, and in game, and paused...
		if (Time.timeScale != 0 && gc.inGame && paused) {

			//call to stop the resumeCoroutine - otherwise bug
			StopCoroutine (gc.ResumeCoroutine ());

			//call for an actual game pause
			gc.GamePause ();

			//call for easing the pause menu in
			EasePauseMenuIn ();
		}
	}

	//UI Method - callled from MainMenu play button
	public void OnPlayClicked ()
	{
		gc.GameStart ();
		EaseMenuOut ();
	}

	//UI Method - callled from Pause menu pause button
	public void OnPauseClicked ()
	{
		//if paused and currently in game, do a 'resume'
		if (Time.timeScale == 0 && gc.inGame) {
			// A paused game resumes. While the resume coroutine runs, timeScale is 0.0001, so
			// neither branch matches and presses are ignored until it reaches 1.
			OnResumeClicked ();
		} 
		//otherwise do a game 'pause' if currently in game
		else if (Time.timeScale == 1 && gc.inGame) {
			gc.GamePause ();
			EasePauseMenuIn ();
		} 
	}

	//UI Method - callled from Pause menu resume button
	public void OnResumeClicked ()
	{
		EasePauseMenuOut ();
		gc.GameResume ();
	}

	//UI Method - called from Gameover menu reset button and options menu reset button
	public void OnResetClicked ()
	{
		//reset the timescale
		Time.timeScale = 1;

		//initiate game reset
		gc.GameReset ();
	}

	public void EaseGameOverIn ()
	{
		// An x of 0 is on screen. Pause and game-over panels park at -2.5 screen widths to the
		// left, and the main menu parks at -3.
		gameOverMenuDestX = 0;
	}

	public void EaseGameOverOut ()
	{
		gameOverMenuDestX = -2.5f * Screen.width;
	}

	public void EaseMenuOut ()
	{
		mainMenuDestX = -3f * Screen.width;
	}

	public void EaseMenuIn ()
	{
		mainMenuDestX = 0;
	}

	public void EasePauseMenuOut ()
	{
		pauseMenuDestX = -2.5f * Screen.width;
	}

	public void EasePauseMenuIn ()
	{
		pauseMenuDestX = 0;
	}
}
