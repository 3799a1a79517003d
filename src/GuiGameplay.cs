/*
 * Drives the in-run HUD. Each frame it turns the clock hands from the lighting manager's time, and
 * fades and fills the wingsuit meter from the player's charge and scarf length. On enable it
 * starts the resume countdown if time is frozen, shows the elder sprite while the elder chases,
 * and shows and refreshes the start goal list once the tutorial is complete. BeginCountdown runs
 * Countdown, which ticks on real time and calls PauseGame(false) when it ends.
 */
using UnityEngine;
using System.Collections;

public class GuiGameplay : Singleton<GuiGameplay> {

	public GameObject clockPanel;
	public Transform clockHourHand;
	public Transform clockMinuteHand;
	public GameObject elderSprite;
	public Collider wingsuitCollider;
	public TweenAlpha wingsuitFlash;
	public Transform wingsuitTrans;
	public UIWidget wingsuitRoot;
	public UISprite wingsuitFill;
	public UILabel countdownTimer;
	public UILabel clockTime;
	public float resumeCountdownTimer = 0;
	[Localize]
	public string resumeGo;
	public float wingsuitAlphaInactive = 1.0f;
	public float wingsuitAlphaActive = 0.6f;
	public float resumeCountdownTime = 1.5f;

	private float previousTime = 0;

	private void OnEnable() {
		// A zero timeScale means scaled time is stopped, so enabling the HUD then starts a
		// countdown instead of resuming at once.
		if (Time.timeScale == 0) {
			BeginCountdown();
		}
		elderSprite.SetActive(Singleton<ElderManager>.Instance.elderChasing);
		GameObject startGoalList = GameObject.Find("Start Goal List");
		if (startGoalList != null) {
			if (Singleton<TutorialManager>.Instance.tutorialComplete) {
				startGoalList.SetActive(true);
				GoalList goalList = startGoalList.GetComponent<GoalList>();
				if (goalList != null) {
					goalList.UpdateGoalList();
				}
			} else {
				startGoalList.SetActive(false);
			}
		}
	}

	private void Update() {
		// UPDATE CLOCK HANDS
		if (clockPanel.activeInHierarchy) {
			// The hour hand turns 2 degrees per unit of currentTime and the minute hand 12 times
			// as fast; for example, 45 gives 90 and 1080 degrees.
			clockHourHand.eulerAngles = new Vector3(0, 0, Singleton<LightingManager>.Instance.currentTime * 2.0f);
			clockMinuteHand.eulerAngles = new Vector3(0, 0, Singleton<LightingManager>.Instance.currentTime * 2.0f * 12);
			clockTime.text = Singleton<LightingManager>.Instance.time24hour;
		}

		// UPDATE WINGSUIT ALPHA
		float targetAlpha = 0.0f;
		if (Singleton<Player>.Instance.wingsuitCharged) {
			if (Singleton<Player>.Instance.currentPlayerState != Player.PlayerState.wingsuit) {
				targetAlpha = wingsuitAlphaInactive;
			} else {
				targetAlpha = wingsuitAlphaActive;
			}
			// The fill runs from empty at the deactivation length to full at the activation
			// length; for example, activation 1.0, deactivation 0.2 and scarf 0.6 give 0.4 / 0.8 =
			// 0.5.
			float totalScarfLength = Singleton<Player>.Instance.wingsuitActivationLength - Singleton<Player>.Instance.wingsuitDeactivationLength;
			wingsuitFill.fillAmount = (Singleton<PlayerScarfs>.Instance.scarfLengthScale - Singleton<Player>.Instance.wingsuitDeactivationLength) / (totalScarfLength);
		}
		wingsuitCollider.enabled = Singleton<Player>.Instance.wingsuitCharged;

		// Lerp eases the alpha toward the target scaled by the warning flash; Mathf.Lerp clamps t,
		// so any frame longer than 0.05 s jumps straight to the target.
		wingsuitRoot.alpha = Mathf.Lerp(wingsuitRoot.alpha, targetAlpha * Singleton<Player>.Instance.wingsuitWarningFlashScale, Time.deltaTime * 20.0f);
	}

	public void BeginCountdown() {
		// Stopping by name ends any running countdown before a new one starts, so two countdowns
		// never overlap.
		StopCoroutine("Countdown");
		// A coroutine can't start on an inactive object, so outside gameplay or with the HUD
		// hidden the game is resumed at once.
		if (Singleton<GameStateManager>.Instance.currentGameState == GameState.Gameplay &&
			Singleton<GuiGameplay>.Instance.gameObject.activeInHierarchy) {
			StartCoroutine("Countdown", resumeCountdownTime);
		} else {
			Singleton<GameStateManager>.Instance.PauseGame(false);
		}
	}

	public IEnumerator Countdown(float timer) {
		// Real time is used because scaled time is stopped. The end is set 1.333 × timer ahead and
		// the loop exits 0.333 × timer before it, so counting lasts exactly timer seconds.
		resumeCountdownTimer = Time.realtimeSinceStartup + timer * 1.333f;
		while (Time.realtimeSinceStartup < resumeCountdownTimer - timer * 0.333f) {
			// With 1.5 s, the end lies 2.0 s ahead and the fraction × 4 falls from 4 to just over
			// 1; subtracting 1 and taking the ceiling shows 3, 2, 1.
			float timeRemaining = (resumeCountdownTimer - Time.realtimeSinceStartup) / (resumeCountdownTime * 1.333f) * 4;
			timeRemaining = Mathf.Ceil(timeRemaining - 1.0f);
			// The tick plays only when the shown number changes; previousTime keeps its value
			// between countdowns.
			if (timeRemaining != previousTime && timeRemaining > 0) {
				Singleton<AudioManager>.Instance.PlaySound("CountdownTick");
			}
			previousTime = timeRemaining;
			countdownTimer.text = timeRemaining.ToString();
			yield return 0;
		}
		Singleton<AudioManager>.Instance.PlaySound("CountdownEnd");
		countdownTimer.text = Localization.Get(resumeGo);
		// The state may have changed during the countdown, so the game is resumed only if it is
		// still in gameplay.
		if (Singleton<GameStateManager>.Instance.currentGameState == GameState.Gameplay) {
			Singleton<GameStateManager>.Instance.PauseGame(false);
		}
		// The resume text stays for 0.21 / 0.3 = 0.7 s of real time before the label is cleared.
		resumeCountdownTimer = Time.realtimeSinceStartup + 0.21f / 0.3f;
		while (Time.realtimeSinceStartup < resumeCountdownTimer) {
			yield return 0;
		}
		countdownTimer.text = string.Empty;
	}
}
