using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;
using static TestGame;

// A run from the start: the title, a ride down the hill with a backflip, the crash, the
// end of the run and back to the title; then the rules it rests on.
public class RunTests {
	static GameState state { get { return Singleton<GameStateManager>.Instance.currentGameState; } }
	static Player player { get { return Singleton<Player>.Instance; } }
	static StatsManager.RunStats run { get { return Singleton<StatsManager>.Instance.currentRun; } }

	// As the labels show numbers.
	static string Number(int n) {
		return n.ToString("n0", LocalisationManager.currentCulture);
	}

	[Fact]
	public void ARunGoesFromTheTitleDownTheHillToTheEndOfRunAndBack() {
		Start();
		// No chasm rescue: the first chasm ends the run too.
		Singleton<CharacterManager>.Instance.currentCharacterStats.chasmRescues = 0;
		Assert.Contains("label Title Label: Tap to ride", Do("screen"));
		Vector3 start = player.transform.position;
		// A hill past the start that a rock or a chasm (on every other hill) soon ends.
		NoPickups();
		TerrainManager.Instance.terrainZones[0].chasmChance = 1;

		Do("press", "release", "wait 3");
		Assert.Equal(GameState.Gameplay, state);
		Assert.DoesNotContain("Title Label", Do("screen"));
		// Riding on its own: further right, on the ground, at a speed within the rider's limits.
		Vector3 at = player.transform.position;
		Assert.True(at.x > start.x + 30);
		Assert.Equal(Player.PlayerState.boarding, player.currentPlayerState);
		Assert.InRange(at.y - TerrainManager.GetTerrainHeight(at.x), 0.5f, 1.5f);
		Assert.InRange(player.currentMagnitude, player.speedLimit.min, player.speedLimit.max);

		// A held jump flips; the backflip joins the chain and shows as its message.
		string flipping = Do("press", "wait 0.9", "screen");
		int backflip = Singleton<ScoreManager>.Instance.GetEvent("backflip").scoreValue;
		Assert.Contains("label Message_0: Backflip", flipping);
		Assert.Equal(backflip, Singleton<ScoreManager>.Instance.currentTrickPoints);
		Do("release");
		WaitFor(() => player.currentPlayerState == Player.PlayerState.boarding, 3);
		// Landed well: banked, one boost level for the one trick, and the scarf grows.
		Assert.Equal(backflip, run.score);
		Assert.Equal(1, player.snowboard.currentBoostLevel);
		Do("wait 0.5");
		Assert.True(Singleton<PlayerScarfs>.Instance.scarfLengthScale > 0);

		// Riding on until the first rock or chasm ends the run, which the game-over screen tells.
		WaitFor(() => state == GameState.GameOver, 20);
		string message = Singleton<GuiGameOver>.Instance.messageLabel.text;
		Assert.Contains(Singleton<GuiGameOver>.Instance.gameOverMessages, m => m.text == message);
		Assert.Contains("label Game Over Message: " + message, Do("screen"));
		WaitFor(() => Singleton<GuiGameOver>.Instance.nextButton.activeSelf, 5);

		Do("tap Game Over Next", "wait 2.5");
		Assert.Equal(GameState.LevelUp, state);
		Do("tap Level Up Next", "wait 1");
		Assert.Equal(GameState.EndOfRun, state);
		string end = Do("screen");
		Assert.Contains("label Distance Label: " + Number(run.distance) + " m", end);
		Assert.Contains("label Score Label: Score " + Number(run.score), end);
		Assert.Contains("label Coins Label: " + Number(run.coins) + " coins", end);
		Assert.Contains("label High Score Label", end);
		int distance = run.distance;
		Assert.True(distance > 100);
		Assert.True(run.score >= backflip);
		Assert.Equal(distance, Singleton<StatsManager>.Instance.statsProfile._bestDistance);
		Assert.Equal(run.score, Singleton<StatsManager>.Instance.statsProfile._score);
		Assert.Equal(1, Singleton<StatsManager>.Instance.statsProfile._flipsLanded);

		// Back to the title: the level loads again and the saved profile comes back with the run.
		Do("tap End Of Run Next", "wait 0.5");
		Assert.Equal(GameState.TitleScreen, state);
		Assert.Equal(start, player.transform.position);
		Assert.Equal(distance, Singleton<StatsManager>.Instance.statsProfile.bestDistance);
		Assert.Contains("label Best Distance Label: Best " + distance + " m", Do("screen"));
	}

	[Fact]
	public void ALandingOutsideTheAllowedAngleCrashesAndTheChainIsNotBanked() {
		Start();
		SteadySlope();
		// Each landing as judged: whether it held, and how far the rider's angle was off the slope.
		List<bool> held = new List<bool>();
		List<float> misses = new List<float>();
		Player.LandingCheckEvent check = success => {
			held.Add(success);
			misses.Add(Mathf.Abs(Mathf.DeltaAngle(player.colliderBelow.angle, player.playerAngle)));
		};
		Player.landingCheckEvent += check;
		try {
			Do("press", "release", "wait 3");
			WaitFor(() => player.transform.position.x > 250, 15);
			// Still flipping when the board meets the snow.
			Do("press", "wait 2.5", "release");
		} finally {
			Player.landingCheckEvent -= check;
		}
		// The hop onto the board landed within the allowed angle, the flip far outside it.
		int allowed = Singleton<CharacterManager>.Instance.currentCharacterStats.landingTargetSize;
		int last = held.Count - 1;
		Assert.True(held[0] && !held.GetRange(0, last).Contains(false));
		Assert.False(held[last]);
		Assert.True(misses[0] < allowed);
		Assert.True(misses[last] >= allowed);
		Assert.Equal(GameState.GameOver, state);
		Assert.Contains("label Game Over Message: You landed badly!", Do("screen"));
		Assert.Equal(1, run.badLandings);
		Assert.True(run.timesFlipped > 0);
		Assert.Equal(0, run.score);
		Assert.Equal(0, Singleton<StatsManager>.Instance.statsProfile._bestChainScore);
		Assert.Equal(0, Singleton<ScoreManager>.Instance.currentTrickPoints);
		// The board thrown off sticks in the snow where it meets the slope square and fast.
		Snowboard board = player.boardObj.GetComponent<Snowboard>();
		WaitFor(() => board.rigidbody2D.isKinematic, 1);
		float x = board.transform.position.x;
		float normal = 90 + Mathf.Atan2(TerrainManager.GetTerrainHeight(x + 0.5f) - TerrainManager.GetTerrainHeight(x - 0.5f), 1) * Mathf.Rad2Deg;
		Assert.True(Mathf.Abs(Mathf.DeltaAngle(board.transform.eulerAngles.z + 90, normal)) < board.stickingRange);
		Assert.Equal(1, Singleton<StatsManager>.Instance.statsProfile._snowboardsStuckInSnow);
	}

	[Fact]
	public void AnObstacleCrashThrowsTheRiderOffAndEndsTheRunWithTheObstaclesMessage() {
		Start();
		SteadySlope(true);
		Do("press", "release");
		WaitFor(() => state == GameState.GameOver, 20);
		// Thrown up off the board, not sat down as after a bad landing.
		Assert.Equal(Player.PlayerState.falling, player.currentPlayerState);
		Assert.True(player.boardObj.activeSelf);
		Assert.Equal(1, Singleton<StatsManager>.Instance.statsProfile._rocksHit);
		Assert.Equal(0, run.badLandings);
		WaitFor(() => player.currentPlayerState == Player.PlayerState.sitting, 5);
		Assert.Contains("label Game Over Message: You hit a rock!", Do("screen"));
		// A touch now is not the rider's (a sitting rider would hop): the run is over.
		Do("press", "release", "wait 0.5");
		Assert.Equal(GameState.GameOver, state);
		Assert.Equal(Player.PlayerState.sitting, player.currentPlayerState);
	}
}
