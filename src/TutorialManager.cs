using UnityEngine;

/// <summary>
/// Runs the tutorial: on the first run of a profile that has not finished it, it plays the steps of
/// its PopupTrigger (one popup a step, each dismissal leading to the next). When the last step is
/// dismissed the tutorial is complete, and the profile keeps that. A chasm rescue during the
/// tutorial shows the current step again.
/// </summary>
public class TutorialManager : Singleton<TutorialManager> {

	public bool tutorialComplete;
	public bool tutorialActive;
	public PopupTrigger tutorialTrigger;

	[ReadOnly]
	public int currentStep;

	public void StartTutorial() {
		if (tutorialTrigger == null) return;
		tutorialActive = true;
		tutorialTrigger.TriggerStep(0);
	}

	/// <summary>
	/// Called by the tutorial's trigger as each step shows, so a rescue can repeat it.
	/// </summary>
	public void SetStep(int step) {
		currentStep = step;
	}

	public void CompleteTutorial() {
		tutorialActive = false;
		tutorialComplete = true;
		Singleton<StatsManager>.Instance.statsProfile.tutorialComplete = 1;
	}

	/// <summary>
	/// The rider fell into a chasm and was carried over it: the step is tried again.
	/// </summary>
	public void TeleportComplete() {
		if (tutorialActive) {
			tutorialTrigger.TriggerStep(currentStep);
		}
	}
}
