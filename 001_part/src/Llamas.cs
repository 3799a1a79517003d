using UnityEngine;

/// <summary>
/// A llama herd. Once spooked it runs off ahead along the terrain at runSpeed, each spook at a
/// slightly different speed when asked.
/// </summary>
public class Llamas : MonoBehaviour {

	public enum State {
		Grazing,
		Spooked
	}

	public State state;
	public float runSpeed = 12;
	public float speedVariance = 0.3f;

	float speed;

	public void ChangeState(State newState, bool randomSpeed) {
		state = newState;
		speed = runSpeed * (randomSpeed ? Random.Range(1 - speedVariance, 1 + speedVariance) : 1);
	}

	void Update() {
		if (state != State.Spooked) {
			return;
		}

		Vector3 position = transform.position;
		position.x += speed * Time.deltaTime;
		if (TerrainManager.InKeypoint(position.x) != -1) {
			position.y = TerrainManager.GetTerrainHeight(position.x);
		}
		transform.position = position;
	}
}
