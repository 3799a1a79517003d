using UnityEngine;

/// <summary>
/// Holds the playable characters, indexed by Character.Type, and the selected one. The choice is
/// kept in the profile's savedCharacter, so a pick on the level-up screen or a loaded profile
/// switches the rider too.
/// </summary>
public class CharacterManager : Singleton<CharacterManager> {

	public Character[] characters;

	int selected = -1;

	public Character.Type currentCharacter {
		get { return (Character.Type)Mathf.Max(selected, 0); }
		set {
			Select((int)value);
			Singleton<StatsManager>.Instance.statsProfile.savedCharacter = (int)value;
		}
	}

	public CharacterStats currentCharacterStats {
		get { return currentCharacterScript.characterStats; }
	}

	public Character currentCharacterScript {
		get { return characters[(int)currentCharacter]; }
	}

	void Awake() {
		Select(0);
	}

	void Update() {
		// Follows the saved choice, which the level-up screen and profile loads write.
		Select(Singleton<StatsManager>.Instance.statsProfile.savedCharacter);
	}

	// Shows the chosen character and hides the others; out-of-range indexes are ignored.
	void Select(int index) {
		if (index == selected || index < 0 || index >= characters.Length) {
			return;
		}
		selected = index;
		for (int i = 0; i < characters.Length; i++) {
			characters[i].gameObject.SetActive(i == selected);
		}
	}
}
