using UnityEngine;

// The debug menu's own part of the scene (DebugManager is among the managers): the list of its
// messages on the screen, such as the item zone picked in play.
public static partial class GameScene {

	static void DebugMenu() {
		Transform root = Made<GUIManager>().GetScreen(GameState.Gameplay).transform.parent;
		Manager<MessageList>().label = Label("Debug Messages", root, "");
	}
}
