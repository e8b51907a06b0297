// The example host: it loads the scene into the engine stand-in, then reads typed commands from standard
// input, one a line, and prints one status after each.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program {
	public const string Commands = "commands: tap X | press play, pause, resume, reset, left, right, quit | back | sleep | wake | wait S";

	public static void Main() {
		Engine.Start(Scene.Build);
		Engine.Frame();
		Console.WriteLine(Status());
		for (string line; !Engine.quit && (line = Console.ReadLine()) != null;) {
			Console.WriteLine(Run(line) ? Status() : Commands);
		}
	}

	// Runs one command: a tap, a UI button press, the back key or waiting take frames; sleep and wake
	// tell the scripts that the app leaves or returns.
	public static bool Run(string line) {
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		bool number = float.TryParse(words.ElementAtOrDefault(1), NumberStyles.Float, CultureInfo.InvariantCulture, out float n);
		switch (words.FirstOrDefault()) {
			case "tap" when number:
				Input.mousePosition = new Vector3(n, Screen.height / 2f, 0);
				Input.mouseDown = true;
				break;
			case "press":
				Action button = Button(words.ElementAtOrDefault(1));
				if (button == null) return false;
				Input.mouseDown = Input.overUI = true;
				button();
				break;
			case "back":
				Input.key = KeyCode.Escape;
				break;
			case "sleep":
			case "wake":
				Engine.Broadcast("OnApplicationPause", words[0] == "sleep");
				return true;
			case "wait" when number:
				for (int i = (int)Math.Round(n / Engine.step); i > 1; i--) Engine.Frame();
				break;
			default:
				return false;
		}
		Engine.Frame();
		return true;
	}

	// The handlers that the scene's buttons call.
	static Action Button(string name) {
		switch (name) {
			case "play": return Scene.menu.OnPlayClicked;
			case "pause": return Scene.menu.OnPauseClicked;
			case "resume": return Scene.menu.OnResumeClicked;
			case "reset": return Scene.menu.OnResetClicked;
			case "left": return Scene.skins.ToLeft;
			case "right": return Scene.skins.ToRight;
			case "quit": return Scene.gc.Quit;
			default: return null;
		}
	}

	public static string Status() {
		GameControllerScript gc = Scene.gc;
		Transform body = gc.player.transform;
		MenuScript menu = Scene.menu;
		string status = string.Format(CultureInfo.InvariantCulture,
			"time {0:0.00} scale {1} | in game {2} | score {3} high {4} message \"{5}\"\n"
			+ "body {6} velocity {7} | camera {8:0.00} hue {9:0.000} | background {10:0.00} | walls {11:0.0} {12:0.0} at {13:0.00}\n"
			+ "panels main {14:0} pause {15:0} game over {16:0} feedback {17:0} | overlay {18} | instructions {19} | skin \"{20}\" {21} colour {22}\n",
			Time.time, Time.timeScale, gc.inGame, gc.scoreText.text, gc.highScoreText.text, gc.gameoverText.text,
			V(body.position), V(body.GetComponent<Rigidbody>().velocity), Camera.main.transform.position.y,
			HSBColor.FromColor(Camera.main.backgroundColor).h, Scene.background.transform.position.y,
			Scene.bounds.left.position.x, Scene.bounds.right.position.x, Scene.bounds.transform.position.y,
			menu.mainMenu.rectTransform.anchoredPosition.x, menu.pauseMenu.rectTransform.anchoredPosition.x,
			menu.gameOverMenu.rectTransform.anchoredPosition.x, Scene.feedback.GetComponent<RectTransform>().offsetMin.x,
			gc.overlay.color.a, gc.instructions.gameObject.activeSelf, Scene.skins.text.text, Scene.skins.image.sprite.name,
			V(Scene.skins.playerMaterial.color));
		foreach (ObstacleAbstract o in gc.obstacles) {
			status += string.Format(CultureInfo.InvariantCulture, "{0} {1:0.0} time {2:0.00} {3}{4} | ", o.gameObject.name, o.transform.position.y, o.time,
				o.scoreIncrementer.used ? "scored" : "open", Detail(o));
		}
		status += string.Format("bullets {0} explosions {1} floating text {2} | sounds {3} | music {4}\nprefs games={5} highscore={6} skin={7} showReview={8}",
			Count<BulletScript>(), Count<ExplosionScript>(), Count<ScoreTextScript>() > 0 ? V(Scene.floatingText.transform.position) + " alpha " + Scene.floatingText.color.a.ToString("0.00", CultureInfo.InvariantCulture) : "gone",
			string.Join(", ", AudioSource.played), MusicScript.instance != null && MusicScript.instance.audio.isPlaying ? "playing" : "silent",
			PlayerPrefs.GetInt("games"), PlayerPrefs.GetInt("highscore"), PlayerPrefs.GetInt("skin"), PlayerPrefs.GetInt("showReview"));
		AudioSource.played.Clear();
		return status;
	}

	static string Detail(ObstacleAbstract o) {
		if (o is CruncherObstacle c) return string.Format(CultureInfo.InvariantCulture, " jaws {0:0.00} {1:0.00}", c.leftCruncher.transform.position.x, c.rightCruncher.transform.position.x);
		if (o is ExplosiveObstacle) return o.gameObject.activeSelf ? string.Format(CultureInfo.InvariantCulture, " x {0:0.00}", o.transform.position.x) : " gone";
		if (o is LaserObstacle l) return l.lr.enabled ? " beam to " + V(l.lr.positions[1]) : " beam off";
		return "";
	}

	public static int Count<T>() {
		return Engine.Live.Count(g => g.GetComponent<T>() != null);
	}

	static string V(Vector3 v) {
		return string.Format(CultureInfo.InvariantCulture, "({0:0.00}, {1:0.00})", v.x, v.y);
	}

	static string V(Color c) {
		return string.Format(CultureInfo.InvariantCulture, "({0:0.0}, {1:0.0}, {2:0.0})", c.r, c.g, c.b);
	}
}
