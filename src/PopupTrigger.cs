using UnityEngine;

/// <summary>
/// A sequence of popups, one a step. TriggerStep spawns the step's popup and tells it what its
/// dismissal does: go on to the next step, pass the tap to the player (the step then goes on once
/// its popup has gone), or nothing. A step number past the last ends the sequence; for the
/// tutorial's trigger that completes the tutorial.
/// </summary>
public class PopupTrigger : MonoBehaviour {

	[System.Serializable]
	public class Step {
		public PopupNotification.Settings popup;
		public PopupNotification.DismissType dismissType = PopupNotification.DismissType.NextStep;
		public int nextStep;
	}

	public Step[] steps;

	PopupNotification currentPopup;
	int currentStep;

	void Update() {
		if (currentPopup != null && !currentPopup.obj.activeSelf && steps[currentStep].dismissType == PopupNotification.DismissType.SendClick) {
			TriggerStep(steps[currentStep].nextStep);
		}
	}

	public void TriggerStep(int step) {
		bool tutorial = Singleton<TutorialManager>.Instance.tutorialTrigger == this;

		// A popup of this sequence still showing makes way without firing its own dismissal.
		if (currentPopup != null && currentPopup.obj.activeSelf && currentPopup.tutorialEvent == this) {
			currentPopup.dismissType = PopupNotification.DismissType.Nothing;
			currentPopup.Hide();
		}
		currentPopup = null;

		if (step < 0 || step >= steps.Length) {
			if (tutorial) Singleton<TutorialManager>.Instance.CompleteTutorial();
			return;
		}
		if (tutorial) Singleton<TutorialManager>.Instance.SetStep(step);
		currentStep = step;

		// Spawned hidden so the tutorial fields are set before Show.
		currentPopup = Singleton<PopupNotificationManager>.Instance.SpawnPopup(steps[step].popup, true);
		// A hide tween still running from the pool's Init would switch the popup off and reset it
		// when it ends: it ends here instead, and the settings are set again after the reset.
		LeanTween.cancel(currentPopup.obj);
		currentPopup.Reset();
		currentPopup.settings = steps[step].popup;
		currentPopup.tutorialEvent = this;
		currentPopup.nextStep = steps[step].nextStep;
		currentPopup.dismissType = steps[step].dismissType;
		currentPopup.Show();
	}
}
