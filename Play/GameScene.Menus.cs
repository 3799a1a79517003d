using System.Collections.Generic;
using System.Linq;
using UnityEngine;

// The pause menu (Pause, with its sidebar) and the main menu (Menu, from the title): one
// GuiPauseMenu whose pages (goals, shop, stats, scores, credits, settings) change by a tap on a
// title or a swipe; the pause and menu buttons; the shop's tiles; character select, opened from
// the main menu and, once the second character unlocks, by the title's button with its popup.
public static partial class GameScene {

	static void Menus() {
		GUIManager gui = Made<GUIManager>();
		Transform root = gui.GetScreen(GameState.TitleScreen).transform.parent;
		Manager<StoreManager>();

		// One screen for both states, pausing the game; pages sort by their object names. The main
		// menu also opens character select, the pause menu doesn't.
		GuiScreen screen = NewScreen("Pause Menu", root, gui, GameState.Pause);
		GameObject characters = Button("Menu Characters", screen.transform, "Characters", null);
		Button("Pause", Made<GuiGameplay>().transform, "Pause", () => { characters.SetActive(false); Go(GameState.Pause); });
		GuiTitleScreen title = Made<GuiTitleScreen>();
		Button("Menu", title.transform, "Menu", () => { characters.SetActive(true); Go(GameState.Menu); });
		gui.screens[(int)GameState.Menu] = screen;
		screen.screenTransition.pausesGame = true;
		GuiPauseMenu menu = screen.gameObject.AddComponent<GuiPauseMenu>();
		menu.panelHiding = true;
		menu.titleScrolling = true;
		menu.menuPages = new List<MenuPage>();
		menu.sidebarPanel = Obj("Sidebar", screen.transform).AddComponent<UIPanel>();
		Button("Resume", menu.sidebarPanel.transform, "Resume", () => Go(GameState.Gameplay));
		Button("Back", screen.transform, "Back", () => Go(GameState.TitleScreen));
		menu.titleContainerPanel = Obj("Titles", screen.transform).AddComponent<UIPanel>();
		menu.titlePanelTrans = menu.titleContainerTrans = menu.titleContainerPanel.transform;
		menu.pauseMenuDragPanel = Obj("Pages Panel", screen.transform).AddComponent<UIPanel>();
		menu.pauseMenuDragPanelTran = menu.pauseMenuDragPanel.transform;
		menu.horzScrollView = menu.pauseMenuDragPanel.gameObject.AddComponent<UIScrollView>();
		menu.pauseMenuPageGrid = Obj("Pages", menu.pauseMenuDragPanelTran).AddComponent<UIGrid>();
		menu.pauseMenuPageGrid.gameObject.AddComponent<UICenterOnChild>();
		GameObject row = Obj("Menu Row", prefabs.transform);
		Label("Caption", row.transform, "");
		Label("Value", row.transform, "");
		Label("Complete", row.transform, "done");

		// The current level's goals, stars and medal; past the Press list, a button for the rest.
		Transform page = Page(menu, "1 Goals", "Goals");
		menu.goals = List(page, row);
		menu.goals.emptyMessage = Label("Goals Done", page, "Every goal is done").gameObject;
		menu.goalLevelLabel = Label("Goal Level", page, "");
		for (int i = 0; i < 3; i++) menu.goalLevelStars[i] = Obj("Goal Star " + (i + 1), page).AddComponent<UISprite>();
		menu.goalMedal = Label("Goal Medal", page, "Medal").gameObject;
		menu.goalMessage = Label("Goal Message", page, "Great work!").gameObject;
		menu.goalListButton = Button("More Goals", page, "More goals", () => {
			Singleton<GoalManager>.Instance.ChangeToReleaseList();
			Singleton<GuiPauseMenu>.Instance.UpdateGoalList();
		});

		// A tile a product; a tap on a tile buys it.
		GuiShop shop = Obj("Shop", Page(menu, "2 Shop", "Shop")).AddComponent<GuiShop>();
		shop.productPanel = Obj("Products", shop.transform).AddComponent<UIPanel>();
		shop.productScrollView = shop.productPanel.gameObject.AddComponent<UIScrollView>();
		shop.productScrollView.movement = UIScrollView.Movement.Vertical;
		shop.productGrid = Element(Obj("Product Grid", shop.productPanel.transform));
		shop.productGrid.obj.AddComponent<UIGrid>();
		GameObject tile = shop.productModulePrefab = Obj("Shop Tile", prefabs.transform);
		ShopModuleNew module = tile.AddComponent<ShopModuleNew>();
		tile.AddComponent<BoxCollider>();
		module.button = tile.AddComponent<UIButton>();
		module.buttonScript = tile.AddComponent<PurchaseButton>();
		module.title = Label("Title", tile.transform, "");
		module.description = Label("Description", tile.transform, "");
		module.price = Label("Price", tile.transform, "");
		module.levelSegmentParent = Obj("Levels", tile.transform).transform;
		module.levelSegmentPrefab = Obj("Segment", prefabs.transform).AddComponent<UISprite>().gameObject;
		module.barActive = Color.white;
		module.barInactive = Color.grey;

		menu.stats = List(Page(menu, "3 Stats", "Stats"), row);
		menu.statsToUse = new[] { Stat("coins", "stat_coins", ""), Stat("bestDistance", "stat_bestDistance", " m"), Stat("timesJumped", "stat_timesJumped", "") };

		// Friends' scores once signed in to Game Center, else a message.
		page = Page(menu, "4 Scores", "Scores");
		menu.scoreMessage = Obj("Score Message", page);
		menu.scoreMessageLabel = Label("Score Message Label", menu.scoreMessage.transform, "");
		menu.gcMsgSignIn = "Sign in to see your friends' scores";
		menu.gcMsgCompleteRun = "Finish a run to post a score";
		menu.gcMsgNoScore = "No scores yet";
		menu.signInButton = Button("Sign In", page, "Sign in", () => {
			Singleton<GCManager>.Instance.SignIn();
			Singleton<GuiPauseMenu>.Instance.UpdateScoreList();
		});
		menu.showGCButtons = Obj("Game Center Buttons", page);
		menu.listContainer = Obj("Score List", page);
		menu.scores = List(menu.listContainer.transform, row, page);

		menu.credits = List(Page(menu, "5 Credits", "Credits"), row);
		menu.creditData = new[] { Credit("A. Rider", "Code"), Credit("B. Painter", "Art") };

		// The toggles start on, as the settings do, so that opening the menu changes nothing.
		menu.settingsTable = Obj("Settings Table", Page(menu, "6 Settings", "Settings")).AddComponent<UITable>();
		menu.soundFX = Toggle("Sound", menu.settingsTable.transform, on => Singleton<AudioManager>.Instance.soundOn = on);
		menu.music = Toggle("Music", menu.settingsTable.transform, on => Singleton<AudioManager>.Instance.musicOn = on);
		menu.icloudObject = Obj("iCloud Row", menu.settingsTable.transform);
		menu.icloudToggle = Toggle("iCloud", menu.icloudObject.transform, on => Singleton<iCloudSyncManager>.Instance.EnableCloud(on));

		// Character select over the title or the menu: a module a character, with its info and pick
		// buttons.
		GameObject select = Obj("Character Select", root);
		GuiCharacterSelect characterSelect = select.AddComponent<GuiCharacterSelect>();
		characterSelect.characterPanel = select.AddComponent<UIPanel>();
		characterSelect.characterGrid = Obj("Character Grid", select.transform).AddComponent<UIGrid>();
		Character[] riders = Made<CharacterManager>().characters;
		characterSelect.modules = new CharacterSelectModule[riders.Length];
		for (int i = 0; i < riders.Length; i++) {
			string name = riders[i].name;
			CharacterSelectModule m = Obj(name + " Module", characterSelect.characterGrid.transform).AddComponent<CharacterSelectModule>();
			m.character = (Character.Type)i;
			m.characterSprite = Obj(name + " Picture", m.transform).AddComponent<UISprite>();
			m.nameLabel = Label(name + " Name", m.transform, "");
			m.selectButton = Button("Pick " + name, m.transform, "Ride", null).GetComponent<UIButton>();
			m.changeCharacterScript = m.selectButton.gameObject.AddComponent<ChangeCharacter>();
			m.infoButton = Button(name + " Info", m.transform, "Info", null);
			m.infoDialog = m.infoButton.AddComponent<ShowDialog>();
			m.infoDialog.dismissText = "Tap to close";
			m.boxOutline = Label(name + " Chosen", m.transform, "Chosen").gameObject;
			characterSelect.modules[i] = m;
		}
		Button("Done", select.transform, "Done", () => select.SetActive(false));
		select.SetActive(false);
		characters.GetComponent<UIButton>().onClick.Add(new EventDelegate(() => select.SetActive(true)));
		title.characterSelectButton = Button("Characters", title.transform, "Characters", () => select.SetActive(true));
		title.showCharacterPopup = true;
		PopupNotification.Settings popup = title.characterSelectPopup = new PopupNotification.Settings();
		popup.message = "A new character can ride: tap Characters to choose";
		popup.dismissText = "Tap to close";
		popup.width = 400;
	}

	static void Go(GameState state) {
		Singleton<GameStateManager>.Instance.ChangeGameState(state);
	}

	// A menu page and its title (a tap on it turns to the page); the page's content goes in the
	// container returned.
	static Transform Page(GuiPauseMenu menu, string name, string title) {
		MenuPage page = Obj(name, menu.pauseMenuPageGrid.transform).AddComponent<MenuPage>();
		page.rootTransform = page.transform;
		page.containerWidget = Obj("3 Container", page.transform).AddComponent<UIWidget>();
		page.titleLabel = Label(name, menu.titleContainerTrans, title);
		page.titleLabel.gameObject.AddComponent<BoxCollider>();
		page.titleLabel.gameObject.AddComponent<UIButton>();
		page.titleTransform = page.titleLabel.transform;
		menu.menuPages.Add(page);
		return page.containerWidget.transform;
	}

	// Rows under parent, as wide as the page's container.
	static UIList List(Transform parent, GameObject row, Transform container = null) {
		UIList list = parent.gameObject.AddComponent<UIList>();
		list.rowPrefab = row;
		list.table = Obj("Rows", parent).AddComponent<UITable>();
		list.container = (container ?? parent).GetComponent<UIWidget>();
		return list;
	}

	static GuiPauseMenu.StatRow Stat(string variable, string flag, string suffix) {
		GuiPauseMenu.StatRow stat = new GuiPauseMenu.StatRow();
		stat.variableName = variable;
		stat.localizedFlag = flag;
		stat.suffix = suffix;
		return stat;
	}

	static GuiPauseMenu.Credit Credit(string name, string title) {
		GuiPauseMenu.Credit credit = new GuiPauseMenu.Credit();
		credit.name = name;
		credit.title = title;
		return credit;
	}

	static UIToggle Toggle(string name, Transform parent, System.Action<bool> changed) {
		UIToggle toggle = Label(name, parent, name).gameObject.AddComponent<UIToggle>();
		toggle.gameObject.AddComponent<BoxCollider>();
		toggle.value = true;
		toggle.onChange.Add(new EventDelegate(() => changed(toggle.value)));
		return toggle;
	}
}
