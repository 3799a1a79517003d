using UnityEngine;

/// <summary>
/// The select button of a character select module: a tap switches to newCharacter, saves the
/// choice and refreshes every module, so the outline moves to the new choice.
/// </summary>
public class ChangeCharacter : MonoBehaviour {

	public Character.Type newCharacter;

	public void OnClick() {
		Singleton<CharacterManager>.Instance.currentCharacter = newCharacter;
		Singleton<iCloudSyncManager>.Instance.SaveProfile();
		Singleton<GuiCharacterSelect>.Instance.UpdateModules();
	}
}
