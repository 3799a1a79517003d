using UnityEngine;

/// <summary>
/// A llama herd. Once spooked (by a scripted event, or by the rider passing through it) it runs
/// off ahead along the terrain at runSpeed, each spook at a slightly different speed when asked.
/// A herd placed again grazes again.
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

	void OnEnable() {
		state = State.Grazing;
	}

	void OnTriggerEnter2D(Collider2D col) {
		if (state == State.Grazing && col.tag == "Player") {
			ChangeState(State.Spooked, true);
		}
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
