using UnityEngine;

/// <summary>
/// The list of the current level's goals shown at the start of a run: one label a goal, with
/// completed goals faded. It hides itself once every goal level is done.
/// </summary>
public class GoalList : MonoBehaviour {

	public UILabel[] goalLabels;
	public float completeAlpha = 0.4f;

	public void UpdateGoalList() {
		GoalManager goalManager = Singleton<GoalManager>.Instance;
		if (goalManager.goalsComplete) {
			gameObject.SetActive(false);
			return;
		}
		for (int i = 0; i < goalLabels.Length; i++) {
			Goal goal = goalManager.currentGoalLevel.goals[i];
			goalLabels[i].text = goal.ToString();
			goalLabels[i].alpha = goal.complete ? completeAlpha : 1;
		}
	}
}
