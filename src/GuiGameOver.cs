/*
 * Shows the game-over message: OnEnable hides the next button, and SetMessage localises either a
 * given entry or the last inspector entry whose id matches, leaving the label unchanged on no
 * match.
 */
using UnityEngine;

public class GuiGameOver : Singleton<GuiGameOver> {

	public GameObject nextButton;
	public UILabel messageLabel;
	public LocalisedString[] gameOverMessages;
	
	private void OnEnable() {
		nextButton.SetActive(false);
	}
	
	public void SetMessage(string id) {
		for (int i = 0; i < gameOverMessages.Length; i++) {
			if (gameOverMessages[i].id == id) {
				messageLabel.text = Localization.Get(gameOverMessages[i].text);
			}
		}
	}
	
	public void SetMessage(LocalisedString ls) {
		messageLabel.text = Localization.Get(ls.text);
	}
}
