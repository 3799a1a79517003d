using UnityEngine;
using SerializableClasses;

/// <summary>
/// The goal levels, three goals a level, counted from the stats. When all goals of the current
/// level are done, LevelUp moves on. The first pressLevels levels make the Press list; once they
/// are done, ChangeToReleaseList opens the rest. The profile keeps the list, the level and one
/// number a goal: its progress, -1 when complete, -2 when complete and added to the level.
/// </summary>
public class GoalManager : Singleton<GoalManager> {

	public enum GoalListType {
		Press,
		Release
	}

	// Set in the scene; a goal's text takes the target as {0}
	public GoalLevel[] goalLevels;
	public int pressLevels = 4;
	public GoalListType goalListType;

	int level;

	public int currentLevel {
		get { return level; }
		set {
			level = Mathf.Clamp(value, 0, levelCount);
			UpdateFlags();
		}
	}

	// Levels in the current list
	int levelCount {
		get { return goalListType == GoalListType.Press ? Mathf.Min(pressLevels, goalLevels.Length) : goalLevels.Length; }
	}

	public bool goalsComplete {
		get { return level >= levelCount; }
	}

	// The level being played; once all are done, the last one (its goals all complete)
	public GoalLevel currentGoalLevel {
		get { return goalLevels[Mathf.Min(level, levelCount - 1)]; }
	}

	void Update() {
		if (!goalsComplete) {
			Goal[] goals = currentGoalLevel.goals;
			for (int i = 0; i < goals.Length; i++) {
				goals[i].UpdateGoal();
			}
		}
	}

	// Moves to the next level when every goal of this one is complete
	public bool LevelUp() {
		if (goalsComplete) {
			return false;
		}
		Goal[] goals = currentGoalLevel.goals;
		for (int i = 0; i < goals.Length; i++) {
			if (!goals[i].complete) {
				return false;
			}
		}
		level++;
		StartLevel();
		return true;
	}

	public void ChangeToReleaseList() {
		goalListType = GoalListType.Release;
		StartLevel();
	}

	// Fresh goals for the level now current, kept in the profile and saved; the flags follow
	void StartLevel() {
		if (!goalsComplete) {
			Goal[] goals = currentGoalLevel.goals;
			for (int i = 0; i < goals.Length; i++) {
				goals[i].ResetGoal();
			}
		}
		SaveProgressToStatProfile();
		if (Singleton<iCloudSyncManager>.Instance != null) {
			Singleton<iCloudSyncManager>.Instance.SaveProfile();
		}
		UpdateFlags();
	}

	public void SaveProgressToStatProfile() {
		StatProfile profile = Singleton<StatsManager>.Instance.statsProfile;
		Goal[] goals = currentGoalLevel.goals;
		profile.goalListType = (int)goalListType;
		profile.currentGoalLevel = level;
		profile.goal1Progress = SavedProgress(goals, 0);
		profile.goal2Progress = SavedProgress(goals, 1);
		profile.goal3Progress = SavedProgress(goals, 2);
	}

	static int SavedProgress(Goal[] goals, int i) {
		if (i >= goals.Length) {
			return 0;
		}
		return goals[i].complete ? (goals[i].addedToLevel ? -2 : -1) : goals[i].progressValue;
	}

	public void LoadProgressFromStatProfile() {
		StatProfile profile = Singleton<StatsManager>.Instance.statsProfile;
		goalListType = (GoalListType)profile.goalListType;
		level = Mathf.Clamp(profile.currentGoalLevel, 0, levelCount);
		int[] saved = { profile.goal1Progress, profile.goal2Progress, profile.goal3Progress };
		Goal[] goals = currentGoalLevel.goals;
		for (int i = 0; i < goals.Length; i++) {
			int progress = i < saved.Length ? saved[i] : 0;
			goals[i].ResetGoal();
			goals[i].complete = progress < 0;
			goals[i].addedToLevel = progress == -2;
			goals[i].progressValue = Mathf.Max(progress, 0);
		}
		UpdateFlags();
	}

	void UpdateFlags() {
		Object[] flags = FindObjectsOfType(typeof(GoalFlag));
		for (int i = 0; i < flags.Length; i++) {
			((GoalFlag)flags[i]).UpdateFlag();
		}
	}
}
