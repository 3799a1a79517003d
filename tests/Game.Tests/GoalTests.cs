using System;
using System.IO;
using System.Linq;
using System.Reflection;
using ProtoBuf;
using SerializableClasses;
using UnityEngine;
using Xunit;
using static TestGame;

// Goals and level-up from the start: a goal ticked on the level-up screen, all three raising the
// level, the level kept in the saved file, and the end of the Press list; then the save's formats
// and the merge of another device's profile.
public class GoalTests {
	static GameState state { get { return Singleton<GameStateManager>.Instance.currentGameState; } }
	static GoalManager goals { get { return Singleton<GoalManager>.Instance; } }
	static StatProfile profile { get { return Singleton<StatsManager>.Instance.statsProfile; } }
	static StatsManager.RunStats run { get { return Singleton<StatsManager>.Instance.currentRun; } }

	// A flip held into the snow of a steady slope ends the run; then the game over's next button
	// leads to level up.
	static string CrashAndLevelUp(string wait) {
		SteadySlope();
		WaitFor(() => Singleton<Player>.Instance.transform.position.x > 250, 15);
		Do("press", "wait 2.5", "release");
		WaitFor(() => Singleton<GuiGameOver>.Instance.nextButton.activeSelf, 8);
		return Do("tap Game Over Next", "wait " + wait, "screen");
	}

	// Every int the profile saves, numbered from first.
	static void Fill(StatProfile p, int first) {
		FieldInfo[] fields = Saved();
		for (int i = 0; i < fields.Length; i++) fields[i].SetValue(p, first + i);
	}

	static FieldInfo[] Saved() {
		return typeof(StatProfile).GetFields().Where(f => f.FieldType == typeof(int) && f.GetCustomAttribute<ProtoMemberAttribute>() != null).ToArray();
	}

	[Fact]
	public void ARunsGoalIsTickedAllThreeRaiseTheSavedLevelAndTheEndOfTheListOffersACharacter() {
		string dir = Start();
		Do("press", "release", "wait 1");
		Assert.Contains("label Start Goal 1: Jump 5 times", Do("screen"));
		// The hop onto the board, three jumps and the flip make five.
		profile._timesJumped += 3;
		string levelUp = CrashAndLevelUp("2.5");
		Assert.Contains("label Goal 1 Tick: ticked", levelUp);
		Assert.Contains("label Goal 1 Line: struck through", levelUp);
		Assert.DoesNotContain("label Goal 2 Tick", levelUp);
		Assert.Contains("label Level Label: Level 1", levelUp);
		Do("tap Level Up Next", "wait 1");
		Assert.Equal(GameState.EndOfRun, state);
		Do("tap End Of Run Next", "wait 0.5");
		Assert.Equal(GameState.TitleScreen, state);

		// The backflip and 500 m in the next run: the level rises, with its medal.
		Do("press", "release", "wait 1");
		profile._flipsLanded += 1;
		run.distance = 500;
		levelUp = CrashAndLevelUp("3");
		Assert.Contains("label Level Label: Level 2", levelUp);
		Assert.Contains("label Goal 1: Jump 2 chasms", levelUp);
		Assert.Contains("label Medal: Medal", levelUp);
		Assert.Contains("goal flag at x -0.5: bird", levelUp);

		// Started again from the saved file, on that level.
		Start(dir);
		Do("press", "release", "wait 1");
		Assert.Contains("label Start Goal 1: Jump 2 chasms", Do("screen"));
		// The last level of the Press list: the flag stands and the second character is offered.
		profile._chasmsJumped += 2;
		profile._timesJumped += 10;
		run.score = 500;
		levelUp = CrashAndLevelUp("2.5");
		Assert.Contains("label New Character Name: Izel", levelUp);
		Assert.Contains("goal flag at x -0.5: flag", levelUp);
		string released = Do("tap Select Character", "wait 1", "screen");
		Assert.Equal(Character.Type.Izel, Singleton<CharacterManager>.Instance.currentCharacter);
		Assert.Contains("sound TrickLandLarge", released);
		Assert.Contains("label Level Label: Level 3", released);
		// The rest of the goals open, and the flag waits for them.
		Assert.Equal(GoalManager.GoalListType.Release, goals.goalListType);
		Assert.Contains("goal flag at x -0.5: bird", released);
	}

	[Fact]
	public void EachFormatSavesAndStartsAgainWithTheSameProfile() {
		try {
			foreach (string format in new[] { "XML", "ProtoBuf" }) {
				Environment.SetEnvironmentVariable("GAME_SAVE_FORMAT", format);
				string dir = Start();
				Fill(profile, 7);
				Singleton<iCloudSyncManager>.Instance.SaveProfile();
				object[] saved = Saved().Select(f => f.GetValue(profile)).ToArray();
				Assert.Single(Directory.GetFiles(Path.Combine(dir, "save"), "*" + Singleton<iCloudSyncManager>.Instance.extention));

				Start(dir);
				Assert.Equal(saved, Saved().Select(f => f.GetValue(profile)).ToArray());
			}
		} finally {
			Environment.SetEnvironmentVariable("GAME_SAVE_FORMAT", null);
		}
	}

	[Fact]
	public void AnotherDevicesProfileMergesBySumOrByBestFieldByField() {
		string dir;
		Environment.SetEnvironmentVariable("GAME_DEVICE_ID", "other-device");
		try {
			dir = Start();
			Fill(profile, 1000);
			profile._tutorialComplete = 1;	// done (a flag), so that the title shows the best distance
			// Saved as is (SaveProfile would write this device's goal progress over it).
			Singleton<iCloudSyncManager>.Instance.SerializeAndSave(profile);
		} finally {
			Environment.SetEnvironmentVariable("GAME_DEVICE_ID", null);
		}
		Start(dir);
		Assert.Contains("label Best Distance Label: Best " + (1000 + Array.FindIndex(Saved(), f => f.Name == "_bestDistance")).ToString("n0", LocalisationManager.currentCulture) + " m", Do("wait 0.5", "screen"));

		// This device's own values are below the other's (but the tutorial's flag): a best is the
		// larger, a sum both.
		Fill(profile, 1);
		string[] best = { "wingsuit", "coinDoubler", "magicScarf", "magnetTimerLevel", "hoverTimerLevel", "flipSpeedLevel", "jumpStrengthLevel", "bestChainScore", "bestChainMultiplier", "bestTotalScore", "bestDistance", "goalListType", "currentGoalLevel", "mostFlipsWithoutCrashing", "mostFlipsInOneJump", "highestBoostLevel", "highestSpeed", "highestJump", "furthestJump", "shownCharacterSelectPopup" };
		// Goal progress is the device's on the higher goal level; these two stay this device's.
		string[] goal = { "goal1Progress", "goal2Progress", "goal3Progress" };
		string[] own = { "useGameCenter", "savedCharacter" };
		FieldInfo[] fields = Saved();
		for (int i = 0; i < fields.Length; i++) {
			string name = fields[i].Name.Substring(1);
			int merged = (int)typeof(StatProfile).GetProperty(name).GetValue(profile);
			int expected = own.Contains(name) || name == "tutorialComplete" ? 1 + i : best.Contains(name) || goal.Contains(name) ? 1000 + i : 1001 + 2 * i;
			Assert.True(expected == merged, name + ": " + merged);
		}
	}
}
