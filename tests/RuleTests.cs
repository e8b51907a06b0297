/*
 * Checks single rules behind the player-level tests, driving the game with JobTests' Launch, Type,
 * Climb and Output and then reading the scene or calling the controller and obstacles directly.
 */
using UnityEngine;
using Xunit;
using static JobTests;

// The rules that the jobs rest on, related cases together.
public class RuleTests {
	static Rigidbody body {
		get { return Scene.gc.player.rigidbody; }
	}

	[Fact]
	public void ObstaclesGetHarderUntilHalfTheirStartingTime() {
		Launch();
		// After forty calls of Reconfigure(0), each obstacle's time sits at its floor in this
		// list, in the order of gc.obstacles.
		float[] floors = { 1, 1, 1.5f, 0.5f };
		for (int i = 0; i < floors.Length; i++) {
			ObstacleAbstract obstacle = Scene.gc.obstacles[i];
			for (int n = 0; n < 40; n++) obstacle.Reconfigure(0);
			Assert.Equal(floors[i], obstacle.time, 3);
		}
		Assert.Equal(12, ((CruncherObstacle)Scene.gc.obstacles[1]).speed, 3);
	}

	[Fact]
	public void OnlyObstaclesBelowTheBodyAreRecycled() {
		Launch();
		ObstacleAbstract laser = Scene.gc.obstacles[3];
		// Called right after launch, the recycle moves the laser to 44 and cuts its time to 0.92.
		Scene.gc.ObstacleBecameInvisible(laser);
		Assert.Equal(44, laser.transform.position.y);
		Assert.Equal(0.92f, laser.time, 3);
	}

	[Fact]
	public void AScoreTriggerCountsOnceUntilRecycled() {
		Launch();
		Climb(4, "0");
		// After one score the player falls back below 2.9 and then climbs above 4 through the same
		// trigger, which adds nothing.
		Type("wait 1.7");
		Assert.True(body.transform.position.y < 2.9f);
		Climb(3);
		Assert.True(body.transform.position.y > 4);
		Assert.Equal("0001", Scene.gc.scoreText.text);
	}

	[Fact]
	public void AHighScoreNotBeatenStays() {
		Launch(highscore: 5);
		Climb(4, "0");
		// A score of 1 under a stored 5 leaves the shown and saved high score at 5, with no
		// game-over text.
		Assert.Equal(("0001", "0005", ""), (Scene.gc.scoreText.text, Scene.gc.highScoreText.text, Scene.gc.gameoverText.text));
		Assert.Equal(5, PlayerPrefs.GetInt("highscore"));
	}

	[Fact]
	public void TapsActOnlyInARunningGameAndNotOnButtons() {
		Launch();
		// A tap before play and a tap while paused both leave the body kinematic, so neither of
		// them launched it.
		Type("tap 480", "press play");
		Assert.True(body.isKinematic);
		Type("press pause", "tap 480");
		Assert.True(body.isKinematic);
	}

	[Fact]
	public void PauseWaitsOutTheResumeAndOnlyARunningGameSleeps() {
		Launch();
		// A third press during the resume is ignored, which leaves time at 0.0001.
		Type("press play", "press pause", "press pause", "press pause");
		Assert.Equal(0.0001f, Time.timeScale);
		// Sleep after the resume pauses the game, and waking does not resume it, so time stays 0
		// with the pause menu in.
		Type("wait 1.1", "sleep", "wake", "wait 1");
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(0, Scene.menu.pauseMenu.rectTransform.anchoredPosition.x);
		Launch();
		// Once the fall has ended the game, sleep leaves time at 1.
		Type("press play", "tap 240", "wait 2.5", "sleep");
		Assert.False(Scene.gc.inGame);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void NoAdOnTheFirstLoadNorAtZeroNorOffAMultipleOfThree() {
		// Games 2 become 3 at launch without an ad, then 4 at the reset without one; from -2 the
		// reset reaches 0, also without one.
		Assert.Equal("", Output(() => Launch(games: 2)));
		Assert.Equal("", Output(() => Type("press reset", "wait 0.3")));
		Launch(games: -2);
		Assert.Equal("", Output(() => Type("press reset", "wait 0.3")));
		Assert.Equal(0, PlayerPrefs.GetInt("games"));
	}

	[Fact]
	public void TheFeedbackDialogStaysAwayOnceReviewed() {
		// With showReview set, 9 games still leave the dialog off screen.
		Launch(games: 8, showReview: 1);
		Type("wait 0.5");
		Assert.Equal(-460, Scene.feedback.GetComponent<RectTransform>().offsetMin.x);
	}
}
