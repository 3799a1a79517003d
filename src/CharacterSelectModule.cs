/*
 * Fills one character-select slot from the CharacterManager's stats for its character type and
 * shows it as unlocked or locked. UpdateModule runs on every enable and from an inspector button;
 * a character becomes selectable once its unlock level is at most the GoalManager's current level
 * plus one, so an unlock level of 5 opens at current level 4.
 */
using UnityEngine;

public class CharacterSelectModule : MonoBehaviour 
{
	public Character.Type character;
	public UISprite characterSprite;
	public UILabel nameLabel;
	public ShowDialog infoDialog;
	public ChangeCharacter changeCharacterScript;
	public UIButton selectButton;
	public GameObject infoButton;
	public GameObject boxOutline;

	[Button(typeof(CharacterSelectModule), "UpdateModule")]
	public bool updateModule;

	private void OnEnable()
	{
		UpdateModule();
	}
	public void UpdateModule()
	{
		// The enum value indexes the characters list directly, so enum order and list order have
		// to agree.
		CharacterStats stats = Singleton<CharacterManager>.Instance.characters[(int)character].characterStats;

		characterSprite.spriteName = stats.profileSpriteName;
		nameLabel.text = stats.name;
		infoDialog.title = stats.name;
		infoDialog.message = stats.description;
		changeCharacterScript.newCharacter = character;

		if (stats.unlockLevel <= Singleton<GoalManager>.Instance.currentLevel + 1)
		{
			selectButton.disabledColor = new Color(0, 0, 0, 0.2f);
			selectButton.defaultColor = new Color(0, 0, 0, 0.2f);
			characterSprite.color = Color.white;
			nameLabel.text = stats.name;
			infoButton.SetActive(true);
			selectButton.isEnabled = true;

			// The outline only shows on the slot of the character currently in use.
			boxOutline.SetActive(Singleton<CharacterManager>.Instance.currentCharacter == this.character);
		}
		else
		{
			selectButton.disabledColor = new Color(0, 0, 0, 0.1f);
			selectButton.defaultColor = new Color(0, 0, 0, 0.1f);
			characterSprite.color = new Color(0, 0, 0, 0.3f);
			// Locked slots show the localised level text, with the unlock level filling its first
			// placeholder.
			nameLabel.text = string.Format(Localization.Get("level_number"), stats.unlockLevel);
			selectButton.isEnabled = false;
			infoButton.SetActive(false);
			boxOutline.SetActive(false);
		}
	}
}
