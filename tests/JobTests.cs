/*
 * Drives the game through the example host as a player would and checks the resulting state.
 * Launch points preferences at a new empty temporary file, clears the music and ad singletons,
 * builds a scene, writes the chosen counters and runs one frame. Type then feeds command lines to
 * Program.Run and fails the test on any line it rejects. Climb is built from taps and short waits
 * sent through Type, Output captures what a step prints, and the assertions read the running scene
 * through Scene and its game controller.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the program afresh with its own preferences and types what a player would, as the
// example host reads it; the engine's state is global, so the tests run one at a time.
public class JobTests {
	static GameControllerScript gc {
		get { return Scene.gc; }
	}

	/// <summary>
	/// A reset rebuilds the scene and gives a new controller, so the body is looked up afresh on
	/// each use.
	/// </summary>
	static Rigidbody body {
		get { return gc.player.rigidbody; }
	}

	/// <summary>
	/// The preferences are written after the scene is built and before its first frame; J1_Launch
	/// passes games 4 and finds 5 once this returns.
	/// </summary>
	internal static void Launch(int games = 0, int highscore = 0, int showReview = 0, System.Action scene = null) {
		// A new temporary file for each launch keeps preferences from an earlier test or launch
		// out of this one.
		PlayerPrefs.path = Path.GetTempFileName();
		// These static slots outlive a scene, so they are emptied before each start.
		MusicScript.instance = null;
		AdControllerScript.instance = null;
		Engine.Start(scene ?? Scene.Build);
		PlayerPrefs.SetInt("games", games);
		PlayerPrefs.SetInt("highscore", highscore);
		PlayerPrefs.SetInt("showReview", showReview);
		Engine.Frame();
	}

	internal static void Type(params string[] lines) {
		// The line itself is the failure message, so a rejected command names itself.
		foreach (string line in lines) Assert.True(Program.Run(line), line);
	}

	// Taps the middle of the screen every 0.3 s, stopping the moment the game ends; given a wait, it
	// first presses play and waits that long.
	internal static void Climb(int taps, string wait = null) {
		if (wait != null) Type("press play", "wait " + wait);
		for (int i = 0; i < taps && gc.inGame; i++) {
			Type("tap 240");
			// Eighteen frames of 0.0167 s make about 0.3 s between taps; the game's end is checked
			// on every frame as well as on every tap.
			for (int frame = 0; frame < 18 && gc.inGame; frame++) Type("wait 0.0167");
		}
	}

	/// <summary>
	/// The anchored x of a menu panel tells where it sits: 0 on screen, -1200 off it before play,
	/// -1440 once play has slid the main menu away.
	/// </summary>
	static float X(Image panel) {
		return panel.rectTransform.anchoredPosition.x;
	}

	[Fact]
	public void J1_Launch() {
		Launch(games: 4, highscore: 7);
		// At launch the bounds are -6 and 6, read from the controller or from the bound objects
		// alike, and the high score shows padded to four digits.
		Assert.Equal((-6f, 6f), (gc.leftBound, gc.rightBound));
		Assert.Equal((-6f, 6f), (Scene.bounds.left.position.x, Scene.bounds.right.position.x));
		Assert.Equal("0007", gc.highScoreText.text);
		Assert.Equal(0, Time.timeScale);
		// Launching counts one game, 4 to 5, and a reset with its 0.3 s reload counts another, 5
		// to 6.
		Assert.Equal(5, PlayerPrefs.GetInt("games"));
		Assert.Equal((0f, -1200f, -1200f), (X(Scene.menu.mainMenu), X(Scene.menu.pauseMenu), X(Scene.menu.gameOverMenu)));
		Type("press reset", "wait 0.3");
		Assert.Equal(6, PlayerPrefs.GetInt("games"));
		// The music is playing, yet across the reload it was started only once.
		Assert.True(MusicScript.instance.audio.isPlaying);
		Assert.Single(AudioSource.played, "Music");
		// The mask picks the background's layer; it is no distance, so a low layer still finds the walls.
		Launch(scene: () => { Scene.Build(); Scene.background.gameObject.layer = 3; gc.backgroundLayer = 1 << 3; });
		Assert.Equal((-6f, 6f), (gc.leftBound, gc.rightBound));
	}

	[Fact]
	public void J2_Play() {
		Launch();
		Type("press play");
		// Play starts time and shows the instructions, which fade to an alpha under 0.4 by 1 s and
		// are hidden by 3.5 s.
		Assert.True(gc.inGame && Time.timeScale == 1 && gc.instructions.gameObject.activeSelf);
		Type("wait 1");
		Assert.Equal(-1440, X(Scene.menu.mainMenu));
		Assert.True(gc.instructions.thisImage.color.a < 0.4f);
		Type("wait 2.5");
		Assert.False(gc.instructions.gameObject.activeSelf);
	}

	[Fact]
	public void J3_TapToFly() {
		Launch();
		Type("press play", "tap 480");
		// Taps at x 480, 0 and 240 aim right, left and straight up at speed 10; the side taps give
		// 10 × cos 45° ≈ 7.07 on each axis.
		Assert.Equal(7.07f, body.velocity.x, 2);
		Assert.Equal(7.07f, body.velocity.y, 2);
		Assert.False(body.isKinematic);
		Type("tap 0");
		Assert.Equal(-7.07f, body.velocity.x, 2);
		Type("tap 240");
		Assert.Equal(0, body.velocity.x, 3);
		Assert.Equal(10, body.velocity.y, 3);
		// Each tap emits 10 boost particles and plays the player's sound once, hence 30 and 3
		// after three taps.
		Assert.Equal(30, gc.player.boost.emitted);
		Assert.Equal(3, AudioSource.played.Count(n => n == "Player"));
	}

	[Fact]
	public void J4_CameraAndBackground() {
		Launch();
		Climb(6, "0");
		// While the player rises the camera stays within 0.1 of it; while the player falls the
		// camera holds at its highest point.
		Assert.Equal(gc.player.transform.position.y, Camera.main.transform.position.y, 1);
		Type("wait 2");
		float top = Camera.main.transform.position.y;
		Assert.True(gc.player.transform.position.y < top - 3);
		Type("wait 0.5");
		Assert.Equal(top, Camera.main.transform.position.y, 3);
		// The hue follows the camera height, one full turn per 100 units; the background sits at
		// half the camera's height and the bounds at the same height.
		Assert.Equal(top / 100 % 1, HSBColor.FromColor(Camera.main.backgroundColor).h, 3);
		Assert.Equal(top * 0.5f, Scene.background.transform.position.y, 2);
		Assert.Equal(top, Scene.bounds.transform.position.y, 3);
	}

	[Fact]
	public void J5_ScoreAndHighScore() {
		Launch();
		Climb(4, "0");
		// Four taps from the start pass the first score trigger; beating the stored 0 saves and
		// shows 1 with the new-highscore text and a score colour other than white.
		Assert.Equal("0001", gc.scoreText.text);
		Assert.Equal(("0001", "New Highscore!"), (gc.highScoreText.text, gc.gameoverText.text));
		Assert.Equal(1, PlayerPrefs.GetInt("highscore"));
		Assert.NotEqual(Color.white, gc.scoreText.color);
		// Five more taps pass the second trigger, and the saved high score follows to 2.
		Climb(5);
		Assert.Equal("0002", gc.scoreText.text);
		Assert.Equal(2, PlayerPrefs.GetInt("highscore"));
	}

	[Fact]
	public void J6_ObstacleRecycling() {
		Launch();
		ObstacleAbstract cannon = gc.obstacles[0];
		Climb(8, "0.5");
		// After its first recycle the cannon sits at 58 with time 1.9, and its score trigger is
		// cleared again.
		Assert.Equal(58, cannon.transform.position.y);
		Assert.Equal(1.9f, cannon.time, 3);
		Assert.False(cannon.scoreIncrementer.used);
		Climb(22);
		Assert.Equal("0006", gc.scoreText.text);
		// A second recycle lifts it 56 more, to 114, and takes another 0.1 off its time.
		Assert.Equal(114, cannon.transform.position.y);
		Assert.Equal(1.8f, cannon.time, 3);
	}

	[Fact]
	public void J7_Cannon() {
		Launch();
		Type("press play", "wait 2.1");
		// The cannon has fired once by 2.1 s and again by 4.1 s; by 5.1 s the first bullet is
		// gone.
		Assert.Equal(1, Program.Count<BulletScript>());
		Type("wait 2");
		Assert.Equal(2, Program.Count<BulletScript>());
		Type("wait 1");
		Assert.Equal(1, Program.Count<BulletScript>());
		Launch();
		// Climbing into a bullet ends the game with the bullet's sound; the bullet is removed and
		// one explosion is left.
		Climb(5, "2.2");
		Assert.False(gc.inGame);
		Assert.Contains("Bullet(Clone)", AudioSource.played);
		Assert.Equal((0, 1), (Program.Count<BulletScript>(), Program.Count<ExplosionScript>()));
	}

	[Fact]
	public void J8_Cruncher() {
		Launch();
		CruncherObstacle cruncher = (CruncherObstacle)gc.obstacles[1];
		Transform jaw = cruncher.leftCruncher.transform;
		Type("press play", "wait 0.3");
		float x = jaw.position.x;
		Type("wait 0.3");
		// A jaw first moves at 12 / 1.95 per second, 1.846 over the 0.3 s window, then back at
		// half that rate, -0.923.
		Assert.Equal(12 / 1.95f * 0.3f, jaw.position.x - x, 2);
		Type("wait 0.5");
		x = jaw.position.x;
		Type("wait 0.3");
		Assert.Equal(-6 / 1.95f * 0.3f, jaw.position.x - x, 2);
		Launch();
		cruncher = (CruncherObstacle)gc.obstacles[1];
		Climb(12, "0.8");
		Assert.False(gc.inGame);
		// The crush freezes the player and both jaws; the bitwise AND gives FreezeAll only when
		// each jaw has every freeze bit.
		Assert.Equal(RigidbodyConstraints.FreezeAll, body.constraints);
		Assert.Equal(RigidbodyConstraints.FreezeAll, cruncher.leftCruncher.rigidbody.constraints & cruncher.rightCruncher.rigidbody.constraints);
		Assert.Equal("Cruncher", AudioSource.played.Last());
	}

	[Fact]
	public void J9_Explosive() {
		Launch();
		ObstacleAbstract explosive = gc.obstacles[2];
		Type("press play", "wait 0.5");
		float x = explosive.transform.position.x;
		Type("wait 0.5");
		// The explosive moves left at 10 / 2.95 per second, -1.695 in 0.5 s, and later right at
		// the same rate.
		Assert.Equal(-10 / 2.95f * 0.5f, explosive.transform.position.x - x, 2);
		Type("wait 1");
		x = explosive.transform.position.x;
		Type("wait 0.5");
		Assert.Equal(10 / 2.95f * 0.5f, explosive.transform.position.x - x, 2);
		Launch();
		explosive = gc.obstacles[2];
		Climb(14, "1.5");
		Assert.False(gc.inGame);
		// Touching it hides the explosive, leaves one explosion and throws the player left faster
		// than 8.
		Assert.False(explosive.gameObject.activeSelf);
		Assert.Equal(1, Program.Count<ExplosionScript>());
		Assert.True(body.velocity.x < -8);
	}

	[Fact]
	public void J10_Laser() {
		Launch();
		LaserObstacle laser = (LaserObstacle)gc.obstacles[3];
		Type("press play");
		// While the beam is on, the fizzle clip loops and the beam's far end is at x -5.5; the
		// beam is off at 1 s and on again at 3 s.
		Assert.Equal((laser.fizzle, true), (laser.audio.clip, laser.audio.loop));
		Assert.True(laser.lr.enabled);
		Assert.Equal(-5.5f, laser.lr.positions[1].x);
		Type("wait 1");
		Assert.False(laser.lr.enabled);
		Type("wait 2");
		Assert.True(laser.lr.enabled);
		Launch();
		laser = (LaserObstacle)gc.obstacles[3];
		Climb(20, "0");
		Assert.False(gc.inGame);
		// A hit swaps in the laserHit clip, played once, and the beam now ends at x 0.5.
		Assert.Equal((laser.laserHit, false, true), (laser.audio.clip, laser.audio.loop, laser.audio.isPlaying));
		Assert.Equal(0.5f, laser.lr.positions[1].x);
	}

	[Fact]
	public void J11_FallingOff() {
		Launch();
		Type("press play", "tap 240");
		// The list is cleared after the tap, so the Player entry checked below comes from the fall
		// and not from the tap.
		AudioSource.played.Clear();
		Type("wait 2.5");
		Assert.False(gc.inGame);
		Assert.Contains("Player", AudioSource.played);
	}

	[Fact]
	public void J12_GameOver() {
		Launch();
		// One tap and 2.5 s let the player fall off; a further second brings the game-over menu to
		// x 0.
		Type("press play", "tap 240", "wait 2.5", "wait 1");
		Assert.Equal(0, X(Scene.menu.gameOverMenu));
		float vy = body.velocity.y;
		// A tap after game over adds no push: x stays 0 and the fall goes on.
		Type("tap 480");
		Assert.Equal(0, body.velocity.x);
		Assert.True(body.velocity.y < vy);
	}

	[Fact]
	public void J13_PauseAndResume() {
		Launch();
		Type("press play", "tap 240", "press pause");
		// Pause stops time at once; a second press resumes at 0.0001 for about a second, still
		// slowed at 0.95 s and at full speed by 1.05 s.
		Assert.Equal(0, Time.timeScale);
		Type("wait 1");
		Assert.Equal(0, X(Scene.menu.pauseMenu));
		Type("press pause");
		Assert.Equal(0.0001f, Time.timeScale);
		Type("wait 0.95");
		Assert.Equal(0.0001f, Time.timeScale);
		Type("wait 0.1");
		Assert.Equal(1, Time.timeScale);
		Assert.InRange(body.velocity.y, -1, 1);
		Assert.Equal(-1200, X(Scene.menu.pauseMenu));
		// The back key pauses a running game and then resumes it the same way the pause button
		// does; sleep pauses it too.
		Type("back");
		Assert.Equal(0, Time.timeScale);
		Type("back", "wait 1.1");
		Assert.Equal(1, Time.timeScale);
		Type("sleep");
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void J14_Reset() {
		Launch(highscore: 3);
		GameControllerScript first = gc;
		Type("press play", "press reset");
		// Reset covers the screen with the overlay and stops the game while time keeps running at
		// 1; the scene is rebuilt between 0.2 s and 0.3 s, as the new controller shows.
		Assert.Equal((1f, 1f, false), (gc.overlay.color.a, Time.timeScale, gc.inGame));
		Type("wait 0.2");
		Assert.Same(first, gc);
		Type("wait 0.1");
		Assert.NotSame(first, gc);
		// The rebuilt scene waits at the menu with the high score kept, and the game count is 1
		// plus one for the reload.
		Assert.Equal((0f, false, "0003"), (Time.timeScale, gc.inGame, gc.highScoreText.text));
		Assert.Equal((2, 3), (PlayerPrefs.GetInt("games"), PlayerPrefs.GetInt("highscore")));
	}

	/// <summary>
	/// Console output goes to a buffer while act runs and is then sent back to standard output.
	/// </summary>
	internal static string Output(System.Action act) {
		StringWriter output = new StringWriter();
		System.Console.SetOut(output);
		act();
		System.Console.SetOut(new StreamWriter(System.Console.OpenStandardOutput()) { AutoFlush = true });
		return output.ToString();
	}

	[Fact]
	public void J15_Ads() {
		Launch(games: 1);
		// Games go from 1 to 2 at launch and to 3 at the reset, and the reload prints the ad call.
		Assert.EndsWith(".UnityPlayerNativeActivity.showAd called\n", Output(() => Type("press reset", "wait 0.3")));
	}

	[Fact]
	public void J16_FeedbackDialog() {
		Launch(games: 8);
		RectTransform dialog = Scene.feedback.GetComponent<RectTransform>();
		Type("wait 0.5");
		// Games 8 become 9 at launch; within 0.5 s the feedback dialog is on screen with insets of
		// 20 while time is still stopped, and play sends it off to -460.
		Assert.Equal((20f, -20f), (dialog.offsetMin.x, dialog.offsetMax.x));
		Assert.Equal(0, Time.timeScale);
		Type("press play", "wait 0.5");
		Assert.Equal(-460, dialog.offsetMin.x);
	}

	[Fact]
	public void J17_Skins() {
		Launch(games: 4);
		SkinChooserScript skins = Scene.skins;
		Type("press right");
		// At 5 games the first skin after plain is unlocked and chosen: its sprite, red tint and
		// texture go to the player, and it is saved as skin 1.
		Assert.Equal(("Unlocked!", "fire", Color.red), (skins.text.text, skins.image.sprite.name, gc.player.renderer.material.color));
		Assert.Equal("fire", gc.player.renderer.material.mainTexture.name);
		Assert.Equal(1, PlayerPrefs.GetInt("skin"));
		Type("press right");
		// The next skin needs 10 games, so it shows progress and a lock while the saved skin stays
		// 1; one more press wraps to plain (0), and left from plain lands on a locked skin.
		Assert.Equal(("5/10 Games played", "lock"), (skins.text.text, skins.image.sprite.name));
		Assert.Equal(1, PlayerPrefs.GetInt("skin"));
		Type("press right");
		Assert.Equal(("", "plain", 0), (skins.text.text, skins.image.sprite.name, PlayerPrefs.GetInt("skin")));
		Type("press left");
		Assert.Equal("lock", skins.image.sprite.name);
	}

	[Fact]
	public void J18_Quit() {
		Launch();
		Type("press quit");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void J19_FloatingText() {
		Launch();
		Transform text = Scene.floatingText.transform;
		Type("press play", "wait 0.5");
		// The floating score text rises to about -3.5 and is half faded at 0.5 s, and it is gone
		// by 1.1 s.
		Assert.Equal(-3.5f, text.position.y, 1);
		Assert.Equal(0.5f, Scene.floatingText.color.a, 1);
		Type("wait 0.6");
		Assert.Equal(0, Program.Count<ScoreTextScript>());
	}

	[Fact]
	public void J20_ExplosionEnds() {
		Launch();
		Climb(5, "2.2");
		Assert.Equal(1, Program.Count<ExplosionScript>());
		// An explosion removes itself within half a second.
		Type("wait 0.5");
		Assert.Equal(0, Program.Count<ExplosionScript>());
	}
}
