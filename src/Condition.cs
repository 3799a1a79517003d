using UnityEngine;

/// <summary>
/// One check on the player's state for a particle trail, e.g. "boarding", "in the wingsuit" or
/// "speed scale at least 0.5"; invert turns it into its opposite.
/// </summary>
[System.Serializable]
public class Condition {

	public enum Type {
		PlayerState,	// currentPlayerState == playerState
		Movement,	// currentMovement == movement
		InChasm,	// over a chasm
		SpeedAtLeast,	// speedScale >= value
		HeightBelow	// height above the terrain below value
	}

	public Type type;
	public Player.PlayerState playerState;
	public Player.Movement movement;
	public float value;
	public bool invert;

	public bool IsMet() {
		Player player = Singleton<Player>.Instance;
		bool met;
		switch (type) {
			case Type.PlayerState: met = player.currentPlayerState == playerState; break;
			case Type.Movement: met = player.currentMovement == movement; break;
			case Type.InChasm: met = player.inChasm; break;
			case Type.SpeedAtLeast: met = player.speedScale >= value; break;
			default: met = player.terrainBelow.height < value; break;
		}
		return met != invert;
	}

	// True when every condition holds; no conditions at all always hold.
	public static bool ConditionsMet(Condition[] conditions) {
		for (int i = 0; i < conditions.Length; i++) {
			if (!conditions[i].IsMet()) {
				return false;
			}
		}
		return true;
	}
}
