using UnityEngine;

/// <summary>
/// One playable character in the scene: its tuning (characterStats) and the parts of the rider
/// that differ per character. CharacterManager shows the selected one and hides the rest.
/// </summary>
public class Character : MonoBehaviour {

	// The order must match CharacterManager.characters. Only Izel is named by the code; the
	// first is the starting rider.
	public enum Type {
		Rider,
		Izel
	}

	public CharacterStats characterStats;

	public PlayerSprites sprites;
	public SpriteInstance boardingSprite;

	[Header("Wingsuit")]
	public ScarfCustomLine[] wingsuitScarfs;
	public ParticleSystem wingsuitParticles;
	public LoopingSound wingsuitSound;
	public Transform wingsuitInflate;
	public GameObject[] wingsuitObjects;

	/// <summary>
	/// Shows or hides the wingsuit parts: the wingsuit scarfs and any other wingsuit objects.
	/// </summary>
	public void EnableWingsuit(bool enable) {
		for (int i = 0; i < wingsuitScarfs.Length; i++) {
			wingsuitScarfs[i].gameObject.SetActive(enable);
		}
		for (int i = 0; i < wingsuitObjects.Length; i++) {
			wingsuitObjects[i].SetActive(enable);
		}
	}
}
