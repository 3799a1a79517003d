using UnityEngine;

/// <summary>
/// One character's tuning and presentation data, read through
/// CharacterManager.currentCharacterStats.
/// </summary>
[System.Serializable]
public class CharacterStats {

	public enum Sex {
		Male,
		Female
	}

	[Header("Presentation")]
	public string name;
	[Localize]
	public string description;
	public string profileSpriteName;
	public string badgeSpriteName;
	public string gcAchievementName;
	// One-based: the goal level at which the character can be picked.
	public int unlockLevel = 1;
	public Sex sex;

	[Header("Speed")]
	public MinMaxFloat speedLimit = new MinMaxFloat(10, 60);
	public MinMaxFloat sonicBoomTime = new MinMaxFloat(0.5f, 2);
	public Vector3 sonicBoomPosition;
	public Vector3 sonicBoomSize = Vector3.one;
	public Vector3 sonicBoomWingsuitPosition;
	public Vector3 sonicBoomWingsuitSize = Vector3.one;
	public MinMaxFloat boostTime = new MinMaxFloat(1, 3);
	public float boostOffset;
	public float accelerationSpeed = 1;
	public float hillMomentumFactor = 1;

	[Header("Jumps and flips")]
	public float jumpStrength = 15;
	public bool canDoubleJump;
	public float doubleJumpStrength = 10;
	public float sittingJumpStrength = 10;
	public float backflipSpeed = 400;
	public float unwindSpeed = 200;
	public int landingTargetSize = 30;
	public float defaultAirDrag;
	public float flippingAirDrag;
	public float gravityScale = 1;

	// Chasm rescues left; MovementSnowboard spends one for each rescue.
	public int chasmRescues;
}
