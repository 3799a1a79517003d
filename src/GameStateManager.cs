using UnityEngine;

/// <summary>
/// The game's state machine. Entering a state shows its screen and hides the others (GUIManager),
/// pauses the game where the screen asks for it (pausesGame) or in Debug, and starts a new run when
/// play begins from the title screen. A run's level is reloaded to go back to the title screen.
/// </summary>
public class GameStateManager : Singleton<GameStateManager> {

	public GameState currentGameState;
	// Set by a script that drives the start-up itself (the scripted events), so Start leaves it.
	public bool quickStart;

	bool runStarted;
	TimeManager.TimeRequest pauseRequest;

	void Start() {
		if (!quickStart) {
			Init();
			ChangeGameState(GameState.TitleScreen);
		}
	}

	/// <summary>
	/// Loads the saved profiles (which also allows saving), lifts the pause and sets the screens to
	/// the current state at once, without transitions.
	/// </summary>
	public void Init() {
		Singleton<iCloudSyncManager>.Instance.Init();
		runStarted = false;
		PauseGame(false);
		Singleton<GUIManager>.Instance.ShowScreen(currentGameState, true);
	}

	public void ChangeGameState(GameState newState) {
		GameState previousState = currentGameState;

		// A played run is left by reloading the level, which opens on the title screen and reads the
		// profile back, so a run still going ends first and the profile is saved.
		if (newState == GameState.TitleScreen && runStarted) {
			if (Singleton<StatsManager>.Instance.runActive) {
				Singleton<StatsManager>.Instance.EndRun();
			}
			Singleton<iCloudSyncManager>.Instance.SaveProfile();
			Application.LoadLevel(0);
			return;
		}

		if (newState == GameState.Debug && previousState != GameState.Debug) {
			Singleton<DebugManager>.Instance.previousGameState = previousState;
		}

		currentGameState = newState;

		if (newState == GameState.Gameplay && previousState == GameState.TitleScreen) {
			StartRun();
		}

		// The gameplay screen resumes by itself after a pause: its OnEnable runs the countdown.
		GuiScreen screen = Singleton<GUIManager>.Instance.GetScreen(newState);
		if (newState == GameState.Debug || (screen != null && screen.screenTransition.pausesGame)) {
			PauseGame(true);
		} else if (newState != GameState.Gameplay || screen == null) {
			PauseGame(false);
		}

		bool screenWasOn = screen != null && screen.screenTransition.obj.activeSelf;
		Singleton<GUIManager>.Instance.ShowScreen(newState);
		// Back before the gameplay screen had finished hiding: no OnEnable, so the countdown is
		// started here.
		if (newState == GameState.Gameplay && screenWasOn && Time.timeScale == 0 && Singleton<GuiGameplay>.Instance != null) {
			Singleton<GuiGameplay>.Instance.BeginCountdown();
		}
	}

	public void PauseGame(bool pause) {
		if (pauseRequest == null) {
			pauseRequest = Singleton<TimeManager>.Instance.MakeRequest(gameObject);
		}
		pauseRequest.scale = pause ? 0 : 1;
		Singleton<TimeManager>.Instance.UpdateTimeScale();
	}

	void StartRun() {
		runStarted = true;
		Singleton<Player>.Instance.snowboard.ResetSpeed();
		Singleton<AudioManager>.Instance.musicStarted = true;
		Singleton<WaypointManager>.Instance.CreateBestDistanceWaypoint();
		if (!Singleton<TutorialManager>.Instance.tutorialComplete) {
			Singleton<TutorialManager>.Instance.StartTutorial();
		}
	}
}
