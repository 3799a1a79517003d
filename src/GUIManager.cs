using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The input router and the screens. Each frame it reads the finger (mouse button 0, or
/// touchDetected set by other code for one frame) and, during play, hands it to the player: TouchDown
/// on press, TouchUp on release and Touching every frame, held or not. A touch that starts on a UI
/// button is the UI's and is not passed on. On the title screen a touch starts the run. It shows one
/// screen a game state and hides the rest, and knows the UI's size in NGUI units.
/// </summary>
public class GUIManager : Singleton<GUIManager> {

	// One screen per GameState, by its value (a screen may serve several states); null = none.
	public GuiScreen[] screens = new GuiScreen[9];

	public float defaultTransitionSpeed = 0.3f;
	public int manualHeight = 640;	// the UI root's height in UI units, whatever the pixels
	public List<GameObject> currentTransitions = new List<GameObject>();

	[HideInInspector] public bool touchDetected;

	bool wasHeld;
	bool touchOnUI;

	public bool transitionsInProgress {
		get {
			currentTransitions.RemoveAll(obj => obj == null);
			return currentTransitions.Count > 0;
		}
	}

	// Pixels to UI units.
	public float screenScaleFactor {
		get { return (float)manualHeight / Screen.height; }
	}

	public Vector2 screenSizeUI {
		get { return new Vector2(Screen.width * screenScaleFactor, manualHeight); }
	}

	void Update() {
		bool held = Input.GetMouseButton(0) || touchDetected;
		// touchDetected is a fake touch for one frame; who wants it held sets it every frame.
		touchDetected = false;
		bool pressed = held && !wasHeld;
		bool released = !held && wasHeld;
		wasHeld = held;
		if (pressed) {
			touchOnUI = UICamera.hoveredObject != null;
		}

		GameState state = Singleton<GameStateManager>.Instance.currentGameState;
		if (state == GameState.TitleScreen) {
			// There is no start button: a touch on the title screen starts the run, and the same
			// touch goes on to the sitting rider, who hops onto the board.
			if (!pressed || touchOnUI || transitionsInProgress) return;
			Singleton<GameStateManager>.Instance.ChangeGameState(GameState.Gameplay);
			state = Singleton<GameStateManager>.Instance.currentGameState;
		}

		Player player = Singleton<Player>.Instance;
		if ((state != GameState.Gameplay && state != GameState.Capture) || Time.timeScale <= 0) return;

		if (touchOnUI) {
			player.Touching(false);
			return;
		}
		if (pressed) player.TouchDown();
		if (released) player.TouchUp();
		player.Touching(held);
	}

	public GuiScreen GetScreen(GameState state) {
		return screens[(int)state];
	}

	/// <summary>
	/// Shows the state's screen and hides every other one, through their transitions; instant
	/// skips the tweens.
	/// </summary>
	public void ShowScreen(GameState state, bool instant = false) {
		GuiScreen show = GetScreen(state);
		float duration = instant ? 0 : -1;

		for (int i = 0; i < screens.Length; i++) {
			GuiScreen screen = screens[i];
			if (screen == null || screen == show) continue;
			GuiScreenTransition transition = screen.screenTransition;
			if (transition.obj.activeSelf) {
				StopTransition(transition);
				transition.Hide(duration);
			}
		}

		if (show != null) {
			GuiScreenTransition transition = show.screenTransition;
			if (!transition.obj.activeSelf || transition.currentAnimationValue < 1) {
				StopTransition(transition);
				transition.Show(duration);
			}
		}
	}

	// A running show or hide that the next one cuts off (Show and Hide end its tween) no longer
	// holds back game-state changes.
	void StopTransition(GuiScreenTransition transition) {
		transition.RegisterAnimation(false);
	}
}
