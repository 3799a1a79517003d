using UnityEngine;

/// <summary>
/// Sends the elder after the rider during play: the first time at firstElderInsert, then every
/// elderSpacing further on. The elder starts startDistance behind the rider. The gameplay
/// screen's warning shows while he chases.
/// </summary>
public class ElderManager : Singleton<ElderManager> {

	public Elder elder;
	public bool eldersEnabled = true;
	public float firstElderInsert = 2000;
	public MinRangeFloat elderSpacing = new MinRangeFloat(2000, 1000);
	public float startDistance = 40;

	[HideInInspector] public float nextElderInsert;

	public bool elderChasing {
		get { return elder != null && elder.gameObject.activeInHierarchy && elder.state == Elder.State.chasing; }
	}

	void Start() {
		nextElderInsert = firstElderInsert;
	}

	void Update() {
		if (eldersEnabled && Singleton<GameStateManager>.Instance.currentGameState == GameState.Gameplay && Singleton<Player>.Instance.thisTrans.position.x >= nextElderInsert) {
			InsertElder();
		}
		// The gameplay screen's warning shows while the elder chases (the screen, when it opens,
		// sets it itself).
		GuiGameplay gameplay = Singleton<GuiGameplay>.Instance;
		if (gameplay != null) {
			gameplay.elderSprite.SetActive(elderChasing);
		}
	}

	public void InsertElder() {
		Vector3 riderPosition = Singleton<Player>.Instance.thisTrans.position;
		Vector3 position = elder.transform.position;
		position.x = riderPosition.x - startDistance;
		position.y = (TerrainManager.InKeypoint(position.x) != -1) ? TerrainManager.GetTerrainHeight(position.x) : riderPosition.y;
		elder.transform.position = position;

		elder.gameObject.SetActive(true);
		elder.ChangeState(Elder.State.chasing);

		nextElderInsert = riderPosition.x + elderSpacing.random;
	}
}
