using UnityEngine;

/// <summary>
/// The elder that chases the rider along the terrain at elderSpeed. Touching the rider ends the
/// run (MovementSnowboard's "Elder" tag); falling escapeDistance behind lets the rider escape.
/// </summary>
public class Elder : MonoBehaviour {

	public enum State {
		sleeping,
		chasing,
		escaped
	}

	public State state;
	public float elderSpeed = 30;
	public float escapeDistance = 100;

	public void ChangeState(State newState) {
		state = newState;
		if (state == State.escaped) {
			gameObject.SetActive(false);
		}
	}

	void Update() {
		if (state != State.chasing) {
			return;
		}

		Vector3 position = transform.position;
		position.x += elderSpeed * Time.deltaTime;
		if (TerrainManager.InKeypoint(position.x) != -1) {
			position.y = TerrainManager.GetTerrainHeight(position.x);
		}
		transform.position = position;

		if (Singleton<Player>.Instance.thisTrans.position.x - position.x > escapeDistance) {
			ChangeState(State.escaped);
		}
	}
}
