using UnityEngine;

// Popups and the tutorial, and slow motion: the popup pool, the tutorial's steps (the jump, the
// flip and the landing), the title's objects hidden until it is done, the slow-motion button on
// the gameplay screen with the panel it fades, and the music's low-pass filter.
public static partial class GameScene {

	static void Tutorial() {
		GUIManager gui = Made<GUIManager>();
		Transform play = gui.GetScreen(GameState.Gameplay).transform;

		// The popup: its box takes the tap that dismisses it (the box's collider), with the
		// message, the arrow, the dismiss text and the image.
		GameObject popup = Obj("Popup", prefabs.transform);
		PopupNotification note = popup.AddComponent<PopupNotification>();
		note.obj = popup;
		note.box = Obj("Popup Box", popup.transform).AddComponent<UISprite>();
		note.box.gameObject.AddComponent<BoxCollider>();
		note.box.gameObject.AddComponent<UIButton>().onClick.Add(new EventDelegate(note, "Hide"));
		note.messageLabel = Label("Popup Message", popup.transform, "");
		note.arrow = Obj("Popup Arrow", popup.transform).AddComponent<UISprite>();
		note.arrow.width = 20;
		note.dismissLabel = Label("Popup Dismiss", popup.transform, "");
		note.uiTexture = Obj("Popup Image", popup.transform).AddComponent<UITexture>();
		note.uiTextureTrans = note.uiTexture.transform;
		PopupNotificationManager popups = Manager<PopupNotificationManager>();
		popups.popupPrefab = popup;
		popups.poolParent = Obj("Popups", play.parent);
		popups.initialPoolSize = 2;

		// The tutorial: the jump's popup points at the rider once he is on his board and passes
		// the tap on to him; the flip's lets the finger through to him and goes by itself; the
		// landing's last tap completes it.
		PopupTrigger.Step jump = Step("tutorial_jump", PopupNotification.DismissType.SendClick, 1);
		jump.popup.anchorType = PopupNotification.AnchorType.AnchorToObject;
		jump.popup.followPlayer = true;
		jump.popup.anchorEdge = PopupNotification.AnchorEdge.top;
		jump.popup.distanceFromObject = 40;
		jump.popup.showDelay = 1.5f;
		PopupTrigger.Step flip = Step("tutorial_flip", PopupNotification.DismissType.NextStep, 2);
		flip.popup.dismissText = "";
		flip.popup.tapToDismiss = false;
		flip.popup.autoDismiss = true;
		flip.popup.autoDismissTime = 1.5f;
		Made<TutorialManager>().tutorialTrigger.steps = new PopupTrigger.Step[] { jump, flip, Step("tutorial_land", PopupNotification.DismissType.NextStep, 3) };
		Made<GuiTitleScreen>().hideForTutorial = new GameObject[] { gui.GetScreen(GameState.TitleScreen).transform.Find("Best Distance Label").gameObject };

		// Slow motion while the button is held, off until the debug menu enables it.
		SlowDownButton slow = Label("Slow Motion Button", play, "Slow").gameObject.AddComponent<SlowDownButton>();
		slow.gameObject.AddComponent<BoxCollider>();
		slow.pausePanel = Obj("Pause Panel", play);
		slow.pausePanel.AddComponent<UIPanel>();
		slow.gameObject.SetActive(false);
		Made<DebugManager>().slowDownButton = slow.gameObject;

		AudioSource music = Made<AudioManager>().music;
		LowPassTimeScale lowPass = music.gameObject.AddComponent<LowPassTimeScale>();
		lowPass.filter = music.gameObject.AddComponent<AudioLowPassFilter>();
		lowPass.cutOffRange = new MinMaxFloat(500, 5000);
	}

	// A tutorial step: a popup at the top of the screen with its message's key, tapped anywhere.
	static PopupTrigger.Step Step(string message, PopupNotification.DismissType dismissType, int nextStep) {
		PopupTrigger.Step step = new PopupTrigger.Step();
		step.popup = new PopupNotification.Settings();
		step.popup.message = message;
		step.popup.dismissText = "tutorial_tap";
		step.popup.screenAnchorPosition = UIAnchor.Side.Top;
		step.dismissType = dismissType;
		step.nextStep = nextStep;
		return step;
	}
}
