/*
 * Runs the level-up screen. On enable it restores saved widget positions, fills the goal rows,
 * stars and level label from the goal manager, then starts AnimateCompletedGoals. That coroutine
 * strikes through newly completed goals and lights their stars. If the goal manager levels up, it
 * hides the old level, may show a character unlock, and shows the new level. It then waits for the
 * next button and changes to the end-of-run state. NextButtonPressed and SelectPlayer set the
 * shared flag the coroutine polls.
 */
using UnityEngine;
using System.Collections;

public class GuiLevelUp : Singleton<GuiLevelUp> {

	[System.Serializable]
	public class GoalRow : UIElement {
		public GameObject strikethroughObj;
		public GameObject checkObj;
		public Transform strikethroughTrans;
		public Transform checkTrans;
	}

	/// <summary>
	/// Each row reads goals[i] of the current goal level, so the level needs at least as many goals
	/// as there are rows.
	/// </summary>
	public GoalRow[] goalRows = new GoalRow[3];
	public UIElement[] goalStars = new UIElement[3];
	public UIElement goalLevel;
	public UIElement goalMedal;

	[Header("New Character")]
	public UIElement characterChange;
	public UILabel characterDescriptionLabel;
	public UILabel characterChangeMessageLabel;
	[Localize]
	public string newCharacterFemale;
	[Localize]
	public string newCharacterMale;

	[Header("Next Button")]
	public UIElement nextButton;

	public GuiScreen guiScreen;

	public float perRowDelay = 0.1f;
	public string goalsCompleteSound = "TrickLandLarge";

	public bool nextButtonPressed = false;

	/// <summary>
	/// Counts goals already added before this screen opened; the stars from this index onward are
	/// the ones that animate.
	/// </summary>
	private int startCompleteCount;
	/// <summary>
	/// Holds the unlocked character's index, or -1 when this level-up unlocks none.
	/// </summary>
	private int newCharacterIndex;

	private void Awake() {
		// Positions are saved once, before any animation moves them, so ResetPositions can restore
		// the layout on every enable.
		SavePositions();
	}

	public void OnEnable() {
		ResetPositions();
		UpdateWidgets();
		StartCoroutine("AnimateCompletedGoals");
	}

	public void SavePositions() {
		for (int i = 0; i < goalRows.Length; i++) {
			goalRows[i].startPosition = goalRows[i].trans.localPosition;
		}
		for (int i = 0; i < goalStars.Length; i++) {
			goalStars[i].startPosition = goalStars[i].trans.localPosition;
		}
		goalLevel.startPosition = goalLevel.trans.localPosition;
		goalMedal.startPosition = goalMedal.trans.localPosition;
	}

	public void ResetPositions() {
		for (int i = 0; i < goalRows.Length; i++) {
			goalRows[i].trans.localPosition = goalRows[i].startPosition;
		}
		for (int i = 0; i < goalStars.Length; i++) {
			goalStars[i].trans.localPosition = goalStars[i].startPosition;
		}
		goalLevel.trans.localPosition = goalLevel.startPosition;
		goalMedal.trans.localPosition = goalMedal.startPosition;
		characterChange.obj.SetActive(false);
	}

	public void UpdateWidgets() {
		startCompleteCount = 0;
		for (int i = 0; i < goalRows.Length; i++) {
			// Once all goals are complete, the rows lose their marks and only the middle row shows
			// the level-complete text.
			if (!Singleton<GoalManager>.Instance.goalsComplete) {
				Goal thisGoal = Singleton<GoalManager>.Instance.currentGoalLevel.goals[i];
				if (thisGoal.addedToLevel) {
					// Goals added on earlier runs count toward lit stars from the left, whatever
					// their row; for example, rows 0 and 2 added light stars 0 and 1.
					startCompleteCount++;
					goalRows[i].strikethroughTrans.localScale = Vector3.one;
					goalRows[i].checkTrans.localScale = Vector3.one;
					goalRows[i].label.color = new Color(0.0f, 0.0f, 0.0f, 0.2f);
				} else {
					goalRows[i].strikethroughTrans.localScale = new Vector3(0, 1, 1);
					goalRows[i].checkTrans.localScale = Vector3.zero;
					goalRows[i].label.color = new Color(0.0f, 0.0f, 0.0f, 0.8f);
				}
				goalRows[i].label.text = thisGoal.ToString();
			} else {
				goalRows[i].strikethroughTrans.localScale = new Vector3(0, 1, 1);
				goalRows[i].checkTrans.localScale = Vector3.zero;
				goalRows[i].label.color = new Color(0.0f, 0.0f, 0.0f, 0.8f);
				if (i == 1) {
					goalRows[i].label.text = Localization.Get("level_complete");
				} else {
					goalRows[i].label.text = string.Empty;
				}
			}
		}
		
		// The medal is hidden at level index 0, and the label shows index + 1, so index 0 reads as
		// level 1.
		goalMedal.obj.SetActive(Singleton<GoalManager>.Instance.currentLevel != 0);
		goalLevel.label.text = string.Format(Localization.Get("level_number"), Singleton<GoalManager>.Instance.currentLevel + 1);

		if (Singleton<GoalManager>.Instance.goalsComplete) {
			for (int i = 0; i < goalStars.Length; i++) {
				goalStars[i].obj.SetActive(false);
			}
		} else {
			for (int i = 0; i < goalStars.Length; i++) {
				goalStars[i].obj.SetActive(true);
				if (i < startCompleteCount) {
					goalStars[i].sprite.color =  new Color(0.0f, 0.0f, 0.0f, 0.8f);
				} else {
					goalStars[i].sprite.color = new Color(0.0f, 0.0f, 0.0f, 0.2f);
				}
			}
		}
	}

	public IEnumerator AnimateCompletedGoals() {
		ShowNextButton(false, 0);
		// Waits one second of scaled time before animating.
		float wait = Time.time + 1.0f;
		while (Time.time < wait) {
			yield return 0;
		}

		int newCompleteCount = 0;
		float duration = 0;
		for (int i = 0; i < goalRows.Length; i++) {
			Goal thisGoal = Singleton<GoalManager>.Instance.currentGoalLevel.goals[i];
			// Setting addedToLevel here means the goal animates only once; the next UpdateWidgets
			// shows it as already struck.
			if (!thisGoal.addedToLevel && thisGoal.complete) {
				thisGoal.addedToLevel = true;
				if (goalRows[i].animation != null) {
					GuiAnimation completeAnim = goalRows[i].animation.GetAnimation("Complete");
					if (completeAnim != null) {
						// Rows are staggered by perRowDelay; for example, 0.1 starts row 2 at 0.2
						// s. The duration keeps the latest end across all rows and stars.
						completeAnim.delay = perRowDelay * i;
						completeAnim.Play();
						duration = Mathf.Max(duration, completeAnim.animationDuration + completeAnim.delay);
					}
				}
				newCompleteCount++;
			}
		}
		// New stars follow the old ones; for example, one earlier goal plus two new ones animate
		// stars 1 and 2 with delays 0 and 0.1.
		for (int i = startCompleteCount; i < startCompleteCount + newCompleteCount; i++) {
			if (goalStars[i].animation != null) {
				GuiAnimation completeAnim = goalStars[i].animation.GetAnimation("Complete");
				if (completeAnim != null) {
					completeAnim.delay = perRowDelay * (i - startCompleteCount);
					completeAnim.Play();
					duration = Mathf.Max(duration, completeAnim.animationDuration + completeAnim.delay);
				}
			}
		}
		
		wait = Time.time + duration;
		while (Time.time < wait) {
			yield return 0;
		}

		// A 0.5 s base pause is waited at the end even when LevelUp returns false or guiScreen is
		// missing.
		duration = 0.5f;
		if (Singleton<GoalManager>.Instance.LevelUp()) {
			if (guiScreen) {
				GuiAnimationSequence animSequence = guiScreen.GetAnimationSequence("Hide Old Level");
				if (animSequence != null) {
					duration += animSequence.duration;
					animSequence.PlaySequence();
				}

				wait = Time.time + duration;
				while (Time.time < wait) {
					yield return 0;
				}
				
				CharacterStats newCharacter = null;
				newCharacterIndex = -1;
				// The first character whose unlock level equals currentLevel + 1 is chosen; later
				// matches are ignored.
				for (int i = 0; i < Singleton<CharacterManager>.Instance.characters.Length; i++) {
					if (Singleton<GoalManager>.Instance.currentLevel + 1 == Singleton<CharacterManager>.Instance.characters[i].characterStats.unlockLevel) {
						newCharacter = Singleton<CharacterManager>.Instance.characters[i].characterStats;
						newCharacterIndex = i;
						break;
					}
				}
				
				if (newCharacter != null) {
					characterChangeMessageLabel.text = (newCharacter.sex == CharacterStats.Sex.Female) ? Localization.Get(newCharacterFemale) : Localization.Get(newCharacterMale);
					characterChange.label.text = newCharacter.name;
					characterDescriptionLabel.text = Localization.Get(newCharacter.description);
					characterChange.sprite.spriteName = newCharacter.profileSpriteName;
					
					duration = 0f;
					characterChange.obj.SetActive(true);
					animSequence = guiScreen.GetAnimationSequence("Character Unlock");
					if (animSequence != null) {
						duration += animSequence.duration;
						animSequence.PlaySequence();
					}
					
					wait = Time.time + duration;
					while (Time.time < wait) {
						yield return 0;
					}

					// The achievement is reported only after the unlock animation finishes.
					Singleton<GCManager>.Instance.ReportAchievement(newCharacter.gcAchievementName, 100);

					ShowNextButton(true, 0.3f);
					// The flag is cleared first, so a press from earlier can't skip this wait.
					// NextButtonPressed or SelectPlayer ends it.
					nextButtonPressed = false;
					while (!nextButtonPressed) {
						yield return null;
					}
					ShowNextButton(false, 0.3f);

					duration = 0f;
					animSequence = guiScreen.GetAnimationSequence("Hide Character Unlock");
					if (animSequence != null) {
						duration += animSequence.duration;
						animSequence.PlaySequence();
					}
					
					wait = Time.time + duration;
					while (Time.time < wait) {
						yield return 0;
					}
				}

				duration = 0f;
				// The length of this sequence is waited on below, together with the level-up-less
				// path.
				animSequence = guiScreen.GetAnimationSequence("Show New Level");
				if (animSequence != null) {
					duration += animSequence.duration;
					animSequence.PlaySequence();
				}
			}
		}
		
		wait = Time.time + duration;
		while (Time.time < wait) {
			yield return 0;
		}

		if (Singleton<GoalManager>.Instance.goalsComplete) {
			Singleton<AudioManager>.Instance.PlaySound(goalsCompleteSound);
		}

		// After all goals are complete on the Press list, the goal manager switches to the release
		// list.
		if (Singleton<GoalManager>.Instance.goalsComplete && Singleton<GoalManager>.Instance.goalListType == GoalManager.GoalListType.Press) {
			Singleton<GoalManager>.Instance.ChangeToReleaseList();
		}

		ShowNextButton(true);
		nextButtonPressed = false;
		while (!nextButtonPressed) {
			yield return null;
		}

		// After the final press, the run ends.
		Singleton<GameStateManager>.Instance.ChangeGameState(GameState.EndOfRun);
	}

	/// <summary>
	/// speed is the fade time in seconds. A hidden button is disabled first so it can't be pressed
	/// while fading out.
	/// </summary>
	public void ShowNextButton(bool show, float speed = 0.3f) {
		if (show) {
			nextButton.button.enabled = true;
			TweenAlpha.Begin(nextButton.obj, speed, 0.8f);
			nextButton.button.defaultColor = new Color(0.0f, 0.0f, 0.0f, 0.8f);
			nextButton.button.hover = new Color(0.0f, 0.0f, 0.0f, 0.5f);
			nextButton.button.pressed = new Color(0.0f, 0.0f, 0.0f, 0.8f);
		} else {
			nextButton.button.enabled = false;
			TweenAlpha.Begin(nextButton.obj, speed, 0.0f);
		}
	}

	public void NextButtonPressed() {
		nextButtonPressed = true;
	}
	
	public void SelectPlayer() {
		nextButtonPressed = true;
		// Saves the unlocked character as the profile's choice; this is -1 if this screen unlocked
		// none.
		Singleton<StatsManager>.Instance.statsProfile.savedCharacter = newCharacterIndex;
	}
}
