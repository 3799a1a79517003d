using System.Linq;
using UnityEngine;

// Goals and level-up: GoalManager's goal levels, the level-up screen (its goal rows, stars, level,
// medal, the new character's panel and the next button), the start goal list on the gameplay
// screen and the goal flag on the hill. The pause menu's goal page comes with the pause menu: it
// fills GuiPauseMenu.goals, goalTable, goalLevelLabel, goalLevelStars, goalMessage and goalMedal
// from GoalManager, and its goalListButton (shown once the Press list is done) is to call
// Singleton<GoalManager>.Instance.ChangeToReleaseList().
public static partial class GameScene {

	static void Goals() {
		// Three goals a level; the first level's can all be done in a first run. After the Press
		// list (the first two levels) the level-up screen opens the rest.
		GoalManager goals = Made<GoalManager>();
		goals.pressLevels = 2;
		goals.goalLevels = new GoalLevel[] {
			Level(Goal("Jump {0} times", "timesJumped", 5, false), Goal("Land {0} backflip", "flipsLanded", 1, false), Goal("Travel {0} m in one run", "distance", 500, true)),
			Level(Goal("Jump {0} chasms", "chasmsJumped", 2, false), Goal("Jump {0} times", "timesJumped", 10, false), Goal("Score {0} in one run", "score", 500, true)),
			Level(Goal("Land {0} backflips", "flipsLanded", 3, false), Goal("Jump {0} times", "timesJumped", 30, false), Goal("Travel {0} m in one run", "distance", 1000, true))
		};

		// The tutorial's trigger; its steps come with the popups (GameScene.Tutorial.cs).
		Made<TutorialManager>().tutorialTrigger = Obj("Tutorial").AddComponent<PopupTrigger>();

		// The goal flag at the top of the hill, where the run starts: the flag stands once every
		// goal is done, the bird sits there until then.
		GoalFlag flag = Obj("Goal Flag", null, terrainStart).AddComponent<GoalFlag>();
		flag.goalFlag = Obj("Flag", flag.transform);
		flag.hideBird = Obj("Bird", flag.transform);

		// What the new character's panel tells of each character.
		foreach (Character character in Made<CharacterManager>().characters) {
			character.characterStats.name = character.name;
		}
		CharacterStats second = Made<CharacterManager>().characters[1].characterStats;
		second.sex = CharacterStats.Sex.Female;
		second.description = "Light on the board and quick to flip";

		GUIManager gui = Made<GUIManager>();
		Transform root = gui.GetScreen(GameState.TitleScreen).transform.parent;

		// The start goal list: the current level's goals as a run starts.
		GoalList list = Obj("Start Goal List", gui.GetScreen(GameState.Gameplay).transform).AddComponent<GoalList>();
		list.goalLabels = new UILabel[3];
		for (int i = 0; i < 3; i++) list.goalLabels[i] = Label("Start Goal " + (i + 1), list.transform, "");

		// Level up, between game over and the end of the run: completed goals are ticked and
		// struck through, one star each; when all are done the level rises and a character whose
		// unlock level it reaches is offered.
		GuiScreen screen = NewScreen("Level Up", root, gui, GameState.LevelUp);
		GuiLevelUp levelUp = screen.gameObject.AddComponent<GuiLevelUp>();
		levelUp.guiScreen = screen;
		levelUp.goalRows = GoalRows(screen.transform);
		for (int i = 0; i < 3; i++) {
			levelUp.goalStars[i] = Element(Obj("Star " + (i + 1), screen.transform));
			levelUp.goalStars[i].sprite = levelUp.goalStars[i].obj.AddComponent<UISprite>();
		}
		levelUp.goalLevel = Element(Label("Level Label", screen.transform, "").gameObject);
		levelUp.goalMedal = Element(Label("Medal", screen.transform, "Medal").gameObject);

		levelUp.characterChange = Element(Obj("New Character", screen.transform));
		levelUp.characterChange.label = Label("New Character Name", levelUp.characterChange.trans, "");
		levelUp.characterChange.sprite = Obj("New Character Picture", levelUp.characterChange.trans).AddComponent<UISprite>();
		levelUp.characterDescriptionLabel = Label("New Character Description", levelUp.characterChange.trans, "");
		levelUp.characterChangeMessageLabel = Label("New Character Message", levelUp.characterChange.trans, "");
		levelUp.newCharacterFemale = "She is ready to ride!";
		levelUp.newCharacterMale = "He is ready to ride!";
		Button("Select Character", levelUp.characterChange.trans, "Ride", levelUp.SelectPlayer);
		levelUp.nextButton = Element(Button("Level Up Next", screen.transform, "Next", levelUp.NextButtonPressed));
		levelUp.nextButton.button = levelUp.nextButton.obj.GetComponent<UIButton>();

		// The new level's rows, level and medal show as it comes in; the character's panel grows
		// in and shrinks away.
		Transform panel = levelUp.characterChange.trans;
		GuiAnimation showLevel = Animation(screen.gameObject, "Show New Level", 0.3f);
		showLevel.eventDelegates = new EventDelegate(levelUp.UpdateWidgets);
		screen.animationSequences = new GuiAnimationSequence[] {
			Sequence("Show New Level", showLevel),
			Sequence("Character Unlock", Animation(panel.gameObject, "Grow", 0.3f, Scale(new Vector2(), new Vector2(1, 1), panel))),
			Sequence("Hide Character Unlock", Animation(panel.gameObject, "Shrink", 0.3f, Scale(new Vector2(1, 1), new Vector2(), panel)))
		};
	}

	static GoalLevel Level(params Goal[] goals) {
		GoalLevel level = new GoalLevel();
		level.goals = goals;
		return level;
	}

	static Goal Goal(string text, string stat, int target, bool oneRun) {
		Goal goal = new Goal();
		goal.text = text;
		goal.stat = stat;
		goal.target = target;
		goal.oneRun = oneRun;
		return goal;
	}

	// Three goal rows: the goal, its tick and its line through, shown (scaled in) when complete.
	static GuiLevelUp.GoalRow[] GoalRows(Transform parent) {
		GuiLevelUp.GoalRow[] rows = new GuiLevelUp.GoalRow[3];
		for (int i = 0; i < 3; i++) {
			GuiLevelUp.GoalRow row = new GuiLevelUp.GoalRow();
			row.label = Label("Goal " + (i + 1), parent, "");
			row.obj = row.label.gameObject;
			row.trans = row.obj.transform;
			row.checkTrans = Label("Goal " + (i + 1) + " Tick", row.trans, "ticked").transform;
			row.checkObj = row.checkTrans.gameObject;
			row.strikethroughTrans = Label("Goal " + (i + 1) + " Line", row.trans, "struck through").transform;
			row.strikethroughObj = row.strikethroughTrans.gameObject;
			row.animation = Animate(row.obj, "Complete", Scale(new Vector2(0, 1), new Vector2(1, 1), row.checkTrans, row.strikethroughTrans));
			rows[i] = row;
		}
		return rows;
	}

	static UIElement Element(GameObject obj) {
		UIElement element = new UIElement();
		element.obj = obj;
		element.trans = obj.transform;
		element.label = obj.GetComponent<UILabel>();
		return element;
	}

	// An object's named animation (a GuiAnimateObject holding it).
	static GuiAnimateObject Animate(GameObject obj, string name, GuiAnimationComponent component) {
		GuiAnimateObject animate = obj.AddComponent<GuiAnimateObject>();
		animate.animations = new GuiAnimation[] { Animation(obj, name, 0.3f, component) };
		return animate;
	}

	static GuiAnimation Animation(GameObject obj, string name, float duration, params GuiAnimationComponent[] components) {
		GuiAnimation animation = new GuiAnimation();
		animation.name = name;
		animation.obj = obj;
		animation.animationDuration = duration;
		animation.animationComponents = components;
		return animation;
	}

	// Transforms scaled from one size to another.
	static GuiAnimationComponent Scale(Vector2 from, Vector2 to, params Transform[] transforms) {
		GuiAnimationComponent component = new GuiAnimationComponent();
		component.type = GuiAnimationComponent.Type.Scale;
		component.scale = new MinMaxVector2(from, to);
		component.transforms = transforms;
		return component;
	}

	static GuiAnimationSequence Sequence(string name, params GuiAnimation[] animations) {
		GuiAnimationSequence sequence = new GuiAnimationSequence();
		sequence.name = name;
		sequence.animations = animations;
		return sequence;
	}
}
