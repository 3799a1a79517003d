using System;
using System.IO;
using SerializableClasses;
using UnityEngine;
using Xunit;
using static TestGame;

// The rules the game rests on in its state, input, time, sound, score, stats, goals and
// store scripts, each driven through Play's scene.
public class StateAndScoreTests {
	static GameStateManager states { get { return Singleton<GameStateManager>.Instance; } }
	static GameState state { get { return states.currentGameState; } }
	static Player player { get { return Singleton<Player>.Instance; } }
	static ScoreManager scores { get { return Singleton<ScoreManager>.Instance; } }
	static StatProfile profile { get { return Singleton<StatsManager>.Instance.statsProfile; } }
	static StatsManager.RunStats run { get { return Singleton<StatsManager>.Instance.currentRun; } }

	// From the title onto the board, riding on the ground.
	static void Ride() {
		Do("press", "release", "wait 3");
		Assert.Equal(Player.PlayerState.boarding, player.currentPlayerState);
	}

	[Fact]
	public void DebugPausesAndKeepsTheStateItLeftAndClosingResumesAfterTheCountdown() {
		Start();
		Ride();
		GameObject gameplay = Singleton<GUIManager>.Instance.GetScreen(GameState.Gameplay).gameObject;
		// As the debug menu's hot corner does.
		states.ChangeGameState(GameState.Debug);
		Assert.Equal(GameState.Gameplay, Singleton<DebugManager>.Instance.previousGameState);
		Assert.Equal(0, Time.timeScale);
		Vector3 at = player.transform.position;
		string debug = Do("wait 1", "screen");
		Assert.Equal(at, player.transform.position);
		Assert.False(gameplay.activeSelf);
		Assert.Contains("debug [x]", debug);

		// Its close button goes back to play, still paused while the countdown runs.
		Do("tap x");
		Assert.Equal(GameState.Gameplay, state);
		Assert.True(gameplay.activeSelf);
		Do("wait 1");
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(at, player.transform.position);
		Do("wait 1");
		Assert.Equal(1, Time.timeScale);
		Assert.True(player.transform.position.x > at.x);
	}

	[Fact]
	public void AFingerOnAButtonOrDuringAPauseIsNotTheRiders() {
		Start();
		Ride();
		int jumps = run.timesJumped;
		// The touch starts on the wingsuit button: the button's, however long it is held.
		UICamera.hoveredObject = Singleton<GuiGameplay>.Instance.wingsuitTrans.gameObject;
		Do("press");
		UICamera.hoveredObject = null;
		Do("wait 0.5", "release", "wait 1");
		Assert.Equal(jumps, run.timesJumped);
		// While paused.
		states.PauseGame(true);
		Do("press", "release");
		states.PauseGame(false);
		Do("wait 1");
		Assert.Equal(jumps, run.timesJumped);
		// In play the same touch jumps.
		Do("press", "release", "wait 0.2");
		Assert.Equal(jumps + 1, run.timesJumped);
	}

	[Fact]
	public void TimeScaleIsTheProductOfTheRequestsAndAnOwnersRequestEndsWithItsEase() {
		Start();
		TimeManager time = Singleton<TimeManager>.Instance;
		GameObject slowOwner = new GameObject("Slow");
		GameObject easeOwner = new GameObject("Ease");
		TimeManager.TimeRequest slow = time.MakeRequest(slowOwner);
		slow.scale = 0.5f;
		// From 1 to 0.2 in half a real second.
		TimeManager.TimeRequest ease = time.MakeRequest(easeOwner);
		ease.Lerp(1, 0.2f, 2);
		Do("wait 0.25");
		Assert.Equal(0.5 * 0.6, Time.timeScale, 3);
		Do("wait 0.25");
		Assert.Equal(0.5 * 0.2, Time.timeScale, 3);
		// A pause wins over both.
		states.PauseGame(true);
		Assert.Equal(0, Time.timeScale);
		states.PauseGame(false);

		// Owners gone: a still request goes at once, an easing one once its ease is over.
		GameObject.Destroy(slowOwner);
		ease.Lerp(0.2f, 1, 2);
		GameObject.Destroy(easeOwner);
		Do("wait 0.25");
		Assert.DoesNotContain(slow, time.requests);
		Assert.Contains(ease, time.requests);
		Assert.Equal(0.6, Time.timeScale, 3);
		Do("wait 0.3");
		Assert.DoesNotContain(ease, time.requests);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void OnlyListedSoundsPlayAndADelayedOneStartsInRealTime() {
		Start();
		AudioManager audio = Singleton<AudioManager>.Instance;
		Assert.Null(audio.PlaySound("No Such Sound"));
		AudioObject coin = audio.PlaySound("Coin");
		Assert.True(coin.source.isPlaying);
		// The delay runs while the game is paused.
		states.PauseGame(true);
		AudioObject land = audio.PlaySound("Land", 1, null, 0.5f);
		Do("wait 0.4");
		Assert.False(land.source.isPlaying);
		Do("wait 0.2");
		Assert.True(land.source.isPlaying);
		// With sound off nothing plays, and what played stops.
		audio.soundOn = false;
		Assert.Null(audio.PlaySound("Jump"));
		Do("wait 0.1");
		Assert.False(coin.source.isPlaying);
		Assert.False(land.source.isPlaying);
	}

	[Fact]
	public void TricksChainAndBankingAddsPointsTimesTricks() {
		Start();
		Ride();
		int score = run.score;
		ScoreEvent backflip = scores.GetEvent("backflip");
		ScoreEvent low = scores.GetEvent("wingsuitProx");
		scores.TriggerScoreEvent("backflip");
		scores.TriggerScoreEvent("wingsuitProx");
		// A repeat of a trick in the chain adds its increment, not a trick.
		scores.IncrementScoreEvent(low);
		Assert.Equal(2, scores.currentChainMultiplier);
		int points = backflip.scoreValue + low.scoreValue + low.scoreIncrementValue;
		Assert.Equal(points, scores.currentTrickPoints);
		Assert.Equal(score, run.score);

		Assert.Equal(2, scores.BankChainScore());
		Assert.Equal(score + points * 2, run.score);
		Assert.Equal(points * 2, run.bestChainScore);
		Assert.Equal(points * 2, profile._bestChainScore);
		Assert.Equal(2, profile._bestChainMultiplier);
		Assert.Equal(0, scores.currentTrickPoints);
		// The next trick starts a new chain at x1.
		scores.TriggerScoreEvent("backflip");
		Assert.Equal(1, scores.currentChainMultiplier);
		Assert.Equal(backflip.scoreValue, scores.currentTrickPoints);
	}

	[Fact]
	public void EventsAndSinglesScoreAtOnceAndALostChainIsNotBanked() {
		Start();
		Ride();
		int score = run.score;
		scores.TriggerScoreEvent("backflip");
		scores.TriggerScoreEvent("newDay");
		scores.TriggerScoreEvent("iceSlide", true);
		score += scores.GetEvent("newDay").scoreValue + scores.GetEvent("iceSlide").scoreValue;
		Assert.Equal(score, run.score);
		Assert.Equal(1, scores.currentChainMultiplier);
		Assert.Equal(scores.GetEvent("backflip").scoreValue, scores.currentTrickPoints);

		scores.LoseChainScore();
		Assert.Equal(0, scores.currentTrickPoints);
		Assert.Equal(0, scores.BankChainScore());
		Assert.Equal(score, run.score);
		Assert.Equal(0, profile._bestChainScore);
	}

	[Fact]
	public void EachRunAddsItsScoreDistanceAndTimeToTheProfileOnceAndKeepsTheBest() {
		Start();
		// A long run with a new day in it, ended by the first rock or chasm (on every other hill, with
		// no rescue).
		TerrainManager.Instance.terrainZones[0].chasmChance = 1;
		Singleton<CharacterManager>.Instance.currentCharacterStats.chasmRescues = 0;
		Do("press", "release", "wait 2");
		scores.TriggerScoreEvent("newDay");
		WaitFor(() => state == GameState.GameOver, 20);
		WaitFor(() => Singleton<GuiGameOver>.Instance.nextButton.activeSelf, 5);
		Do("tap Game Over Next", "wait 2.5", "tap Level Up Next", "wait 1");
		int score1 = run.score, distance1 = run.distance;
		Assert.Contains("label High Score Label", Do("screen"));
		Do("tap End Of Run Next", "wait 0.5");

		// A short one with a single trick, ended by a bad landing.
		Do("press", "release", "wait 3");
		scores.TriggerScoreEvent("backflip", true);
		Do("press", "wait 2.5", "release");
		WaitFor(() => state == GameState.GameOver, 5);
		WaitFor(() => Singleton<GuiGameOver>.Instance.nextButton.activeSelf, 5);
		Do("tap Game Over Next", "wait 2.5", "tap Level Up Next", "wait 1");
		int score2 = run.score, distance2 = run.distance;
		Assert.True(score2 < score1 && distance2 < distance1);
		Assert.DoesNotContain("label High Score Label", Do("screen"));

		Assert.Equal(score1 + score2, profile._score);
		Assert.Equal(score1, profile._bestTotalScore);
		Assert.Equal(distance1, profile._bestDistance);
		Assert.Equal(distance1 + distance2, profile._metersTravelled);
		Assert.InRange(profile._totalPlayTime, 5, 40);
	}

	[Fact]
	public void GoalsCompleteFromTheStatsAndLevelUpOnlyWhenAllAreDone() {
		string dir = Start();
		GoalManager goals = Singleton<GoalManager>.Instance;
		// The first level: jump 5 times, land 1 backflip, travel 500 m in one run.
		Goal[] level = goals.currentGoalLevel.goals;
		// The hop onto the board is a jump.
		Ride();
		profile._timesJumped += 3;
		profile._flipsLanded += 1;
		run.distance = 300;
		Do("wait 0.1");
		Assert.Equal(new[] { 4, 1, 300 }, Array.ConvertAll(level, g => g.progressValue));
		Assert.Equal(new[] { false, true, false }, Array.ConvertAll(level, g => g.complete));
		Assert.False(goals.LevelUp());
		Assert.Equal(0, goals.currentLevel);
		// A drop in the stat is no progress; what it gains after counts.
		profile._timesJumped -= 2;
		Do("wait 0.1");
		profile._timesJumped += 1;
		run.distance = 500;
		Do("wait 0.1");
		Assert.True(level[0].complete && level[2].complete);

		Assert.True(goals.LevelUp());
		Assert.Equal(1, goals.currentLevel);
		Assert.All(goals.currentGoalLevel.goals, g => Assert.False(g.complete));
		Assert.Equal(1, profile.currentGoalLevel);
		// Saved: a new start is on that level.
		Start(dir);
		Assert.Equal(1, Singleton<GoalManager>.Instance.currentLevel);
	}

	[Fact]
	public void AOneRunGoalCountsOnlyRunsPlayedOnItsLevel() {
		Start();
		GoalManager goals = Singleton<GoalManager>.Instance;
		SteadySlope();
		Ride();
		WaitFor(() => player.transform.position.x > 250, 15);
		// A run of 1000 points that travels 500 m, ended by a flip into the snow.
		scores.TriggerScoreEvent("newDay");
		run.distance = 500;
		Do("press", "wait 2.5", "release");
		WaitFor(() => state == GameState.GameOver, 5);
		// The first level's other goals done, as the level-up screen then finds them.
		profile._timesJumped += 5;
		profile._flipsLanded += 1;
		Do("wait 0.1");
		Assert.True(goals.LevelUp());
		// The next level asks for 1000 points in one run: the run before it is not one of its runs.
		Do("wait 0.1");
		Goal score = Array.Find(goals.currentGoalLevel.goals, g => g.stat == "score");
		Assert.True(run.score >= score.target);
		Assert.False(score.complete);

		// The next run's points count, the best run's, not their sum.
		WaitFor(() => Singleton<GuiGameOver>.Instance.nextButton.activeSelf, 5);
		Do("tap Game Over Next", "wait 2.5", "tap Level Up Next", "tap End Of Run Next", "wait 0.5");
		score = Array.Find(Singleton<GoalManager>.Instance.currentGoalLevel.goals, g => g.stat == "score");
		Ride();
		scores.TriggerScoreEvent("backflip", true);
		Do("wait 0.2");
		Assert.Equal(scores.GetEvent("backflip").scoreValue, score.progressValue);
		scores.TriggerScoreEvent("newDay");
		Do("wait 0.1");
		Assert.True(score.complete);
	}

	[Fact]
	public void APurchaseTakesThePriceAndWritesTheLevelOnlyWhenTheCoinsReach() {
		string dir = Start();
		// The shop's manager, as the scene would hold it.
		StoreManager store = new GameObject("StoreManager").AddComponent<StoreManager>();
		Product magnet = Array.Find(store.inGameProducts, p => p.id == "magnetTimerLevel");
		Product wingsuit = Array.Find(store.inGameProducts, p => p.id == "wingsuit");
		profile._coins = 150;
		Assert.False(store.Purchase(wingsuit));
		Assert.Equal(150, profile.coins);
		Assert.Equal(0, profile.wingsuit);

		Assert.True(store.Purchase(magnet));
		int left = 150 - magnet.priceLevels[0];
		Assert.Equal(left, profile.coins);
		Assert.Equal(1, profile.magnetTimerLevel);
		// The next level costs more than is left.
		Assert.False(store.Purchase(magnet));
		Assert.Equal(left, profile.coins);
		Assert.Equal(1, profile.magnetTimerLevel);
		profile._coins += 500;
		left += 500;
		Assert.True(store.Purchase(magnet));
		left -= magnet.priceLevels[1];
		Assert.Equal(left, profile.coins);
		Assert.Equal(2, profile.magnetTimerLevel);
		// Owned once, then not again; the game gets the wingsuit.
		Assert.True(store.Purchase(wingsuit));
		Assert.False(store.Purchase(wingsuit));
		left -= wingsuit.price;
		Assert.Equal(left, profile.coins);
		Assert.True(player.wingsuitAvailable);

		// Saved: a new start has them.
		Start(dir);
		Assert.Equal(2, profile.magnetTimerLevel);
		Assert.Equal(1, profile.wingsuit);
		Assert.Equal(left, profile.coins);
	}
}
