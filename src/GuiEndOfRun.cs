/*
 * When shown, fills the end-of-run screen with the current character's badge and the run's best
 * combo score. ShowHighScoreBadge toggles the new-high-score animation and plays it.
 */
using UnityEngine;

public class GuiEndOfRun : Singleton<GuiEndOfRun> {

	public GuiScreen			guiScreen;	
	public GuiAnimateObject		newHighScoreAnim;
	public UISprite				characterBadge;
	public UILabel				bestComboLabel;
	[Localize]
	public string				bestComboFlag;
	/// <summary>
	/// {0} takes the localised label, and {1} takes the score formatted with "n0" in the current
	/// culture, so 12345 in en-US becomes "12,345".
	/// </summary>
	public string				bestComboString = "- {0}: {1}";
	
	void OnEnable() {
		characterBadge.spriteName = CharacterManager.Instance.currentCharacterStats.badgeSpriteName;
		bestComboLabel.text = string.Format(bestComboString, Localization.Get(bestComboFlag), StatsManager.Instance.currentRun.bestChainScore.ToString("n0", LocalisationManager.currentCulture));
	}
	
	public void ShowHighScoreBadge(bool show) {
		newHighScoreAnim.gameObject.SetActive(show);
		if (show) {
			newHighScoreAnim.PlayAnimation("New High Score");
		}
	}
}
