using UnityEngine;

// The NGUI interface: the screens of a run (title, gameplay, game over, end of run) that
// GUIManager shows one a state, and the score messages. UICamera needs no object here: the host's
// taps go to the named object directly.
public static partial class GameScene {

	static void Screens() {
		GameObject root = Obj("UI Root");

		GUIManager gui = Manager<GUIManager>();
		gui.screens = new GuiScreen[9];

		// Title: a touch anywhere starts the run.
		GuiScreen title = NewScreen("Title Screen", root.transform, gui, GameState.TitleScreen);
		title.gameObject.AddComponent<GuiTitleScreen>();
		Label("Title Label", title.transform, "Tap to ride");
		StatLabels(title, new string[] { "Best Distance Label", "bestDistance", "Best {0} m" });

		// Gameplay: the countdown after a pause, the wingsuit button, the clock (hidden).
		GuiScreen play = NewScreen("Gameplay", root.transform, gui, GameState.Gameplay);
		GuiGameplay gameplay = play.gameObject.AddComponent<GuiGameplay>();
		gameplay.resumeGo = "Go!";
		gameplay.countdownTimer = Label("Countdown Label", play.transform, "");
		gameplay.clockPanel = Obj("Clock", play.transform);
		gameplay.clockPanel.SetActive(false);
		gameplay.elderSprite = Obj("Elder Warning", play.transform);
		GameObject wingsuitButton = Obj("Wingsuit Button", play.transform);
		gameplay.wingsuitCollider = wingsuitButton.AddComponent<BoxCollider>();
		gameplay.wingsuitRoot = wingsuitButton.AddComponent<UIWidget>();
		gameplay.wingsuitTrans = wingsuitButton.transform;

		// Game over: why the run ended; the next button shows once the rider is down.
		GuiScreen over = NewScreen("Game Over", root.transform, gui, GameState.GameOver);
		GuiGameOver gameOver = over.gameObject.AddComponent<GuiGameOver>();
		gameOver.messageLabel = Label("Game Over Message", over.transform, "");
		gameOver.gameOverMessages = new LocalisedString[] {
			Message("crash", "You landed badly!"),
			Message("rock", "You hit a rock!"),
			Message("chasm", "You fell into a chasm!"),
			Message("chasmEdge", "You hit the edge of the chasm!")
		};
		gameOver.nextButton = Button("Game Over Next", over.transform, "Next", () => Singleton<GameStateManager>.Instance.ChangeGameState(GameState.LevelUp));

		// End of run: the run's distance, score and coins counted up, the best chain, the badge.
		GuiScreen end = NewScreen("End Of Run", root.transform, gui, GameState.EndOfRun);
		GuiEndOfRun endOfRun = end.gameObject.AddComponent<GuiEndOfRun>();
		endOfRun.guiScreen = end;
		endOfRun.characterBadge = Obj("Character Badge", end.transform).AddComponent<UISprite>();
		endOfRun.bestComboLabel = Label("Best Chain Label", end.transform, "");
		endOfRun.bestComboFlag = "Best chain";
		StatLabels(end, new string[] { "Distance Label", "distance", "{0} m" }, new string[] { "Score Label", "score", "Score {0}" }, new string[] { "Coins Label", "coins", "{0} coins" });
		foreach (StatValueLabel label in end.GetComponentsInChildren<StatValueLabel>(true)) {
			label.currentRun = true;
		}
		GameObject badge = Obj("High Score Badge", end.transform);
		Label("High Score Label", badge.transform, "New high score!");
		endOfRun.newHighScoreAnim = badge.AddComponent<GuiAnimateObject>();
		GuiAnimation badgeIn = new GuiAnimation();
		badgeIn.name = "New High Score";
		badgeIn.obj = badge;
		badgeIn.animationDuration = 0.5f;
		endOfRun.newHighScoreAnim.animations = new GuiAnimation[] { badgeIn };
		badge.SetActive(false);
		Button("End Of Run Next", end.transform, "Next", () => Singleton<GameStateManager>.Instance.ChangeGameState(GameState.TitleScreen));

		// The score messages belong to the gameplay screen: the chain stacks on the right, single
		// and event messages in the centre.
		ScoreMessageManager messages = Manager<ScoreMessageManager>();
		messages.transform.parent = play.transform;
		messages.singleMessageAnimationCurve = AnimationCurve.EaseInOut(0, 0, 1, 1);
		messages.poolParentRight = Obj("Chain Messages", messages.transform).transform;
		messages.poolParentCenter = Obj("Event Messages", messages.transform).transform;
		// A message's label is as wide as its text, and the chain total's line takes that width.
		GameObject message = Obj("Score Message", prefabs.transform);
		message.AddComponent<UILabel>().overflowMethod = UILabel.Overflow.ResizeFreely;
		message.AddComponent<ScoreMessage>();
		messages.ScoreMessagePrefab = message;
		GameObject total = Obj("Chain Total", messages.transform);
		messages.chainTotal = new UIElement();
		messages.chainTotal.obj = total;
		messages.chainTotal.trans = total.transform;
		messages.chainTotal.sprite = Obj("Chain Total Line", total.transform).AddComponent<UISprite>();
		messages.chainTotal.label = Label("Chain Total Label", total.transform, "");
		messages.chainTotalLine = messages.chainTotal.sprite.gameObject;
		messages.chainTotalText = messages.chainTotal.label.gameObject;
	}

	// A screen for a game state, hidden until GUIManager shows it.
	static GuiScreen NewScreen(string name, Transform parent, GUIManager gui, GameState state) {
		GameObject obj = Obj(name, parent);
		GuiScreen screen = obj.AddComponent<GuiScreen>();
		screen.screenTransition = new GuiScreenTransition();
		screen.screenTransition.obj = obj;
		gui.screens[(int)state] = screen;
		obj.SetActive(false);
		return screen;
	}

	static UILabel Label(string name, Transform parent, string text) {
		UILabel label = Obj(name, parent).AddComponent<UILabel>();
		label.text = text;
		return label;
	}

	// A button that runs action when tapped.
	static GameObject Button(string name, Transform parent, string text, EventDelegate.Callback action) {
		UILabel label = Label(name, parent, text);
		label.gameObject.AddComponent<BoxCollider>();
		label.gameObject.AddComponent<UIButton>().onClick.Add(new EventDelegate(action));
		return label.gameObject;
	}

	// Labels showing stats ({ object name, stat, format }), counted up as the screen shows.
	static void StatLabels(GuiScreen screen, params string[][] stats) {
		GuiAnimationComponent count = new GuiAnimationComponent();
		count.type = GuiAnimationComponent.Type.Value;
		count.labels = new StatValueLabel[stats.Length];
		for (int i = 0; i < stats.Length; i++) {
			UILabel label = Label(stats[i][0], screen.transform, "");
			count.labels[i] = label.gameObject.AddComponent<StatValueLabel>();
			count.labels[i].label = label;
			count.labels[i].stat.stat = stats[i][1];
			count.labels[i].format = stats[i][2];
		}
		screen.screenTransition.animationComponents = new GuiAnimationComponent[] { count };
	}

	static LocalisedString Message(string id, string text) {
		LocalisedString message = new LocalisedString();
		message.id = id;
		message.text = text;
		return message;
	}
}
