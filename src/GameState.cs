/// <summary>
/// The game's top-level states. GameStateManager switches between them; GUIManager shows one
/// screen a state, by this value.
/// </summary>
public enum GameState {
	TitleScreen,
	Gameplay,
	Pause,
	Menu,
	LevelUp,
	GameOver,
	EndOfRun,
	Debug,
	Capture
}
