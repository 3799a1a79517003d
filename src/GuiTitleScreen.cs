/*
 * On each enable, shows the tutorial-gated objects only once the tutorial is complete. The
 * character select button appears once the Izel character's unlock level is reached. If
 * showCharacterPopup is set and the popup has never been shown, it is scheduled 1.5 seconds later.
 * Disabling cancels that pending call.
 */
using UnityEngine;

public class GuiTitleScreen : Singleton<GuiTitleScreen>
{
	public GameObject[] hideForTutorial;
	public GameObject characterSelectButton;
	
	public PopupNotification.Settings characterSelectPopup;
	
	public bool showCharacterPopup;
	
	void OnEnable()
	{		
		for (int i=0; i<hideForTutorial.Length; i++)
		{
			hideForTutorial[i].SetActive(Singleton<TutorialManager>.Instance.tutorialComplete);
		}
		
		if (characterSelectButton != null)
		{
			// The unlock level is compared with the level counted from 1, so unlockLevel 3 shows
			// the button from currentLevel 2.
			characterSelectButton.SetActive(Singleton<TutorialManager>.Instance.tutorialComplete && Singleton<CharacterManager>.Instance.characters[(int)Character.Type.Izel].characterStats.unlockLevel <= Singleton<GoalManager>.Instance.currentLevel + 1);
		}
		
		if (showCharacterPopup && Singleton<TutorialManager>.Instance.tutorialComplete && Singleton<CharacterManager>.Instance.characters[(int)Character.Type.Izel].characterStats.unlockLevel <= Singleton<GoalManager>.Instance.currentLevel + 1)
		{
			if (Singleton<StatsManager>.Instance.statsProfile.shownCharacterSelectPopup == 0)
			{
				Invoke("ShowCharacterSelectPopup", 1.5f);
			}
		}
	}
	
	void OnDisable()
	{
		CancelInvoke();		
	}
	
	void ShowCharacterSelectPopup()
	{
		// If the game left the title screen during the delay, the flag stays unset and the popup
		// can be scheduled again.
		if (Singleton<GameStateManager>.Instance.currentGameState != GameState.TitleScreen)
		{
			return;
		}
		
		Singleton<StatsManager>.Instance.statsProfile.shownCharacterSelectPopup = 1;
		
		Singleton<PopupNotificationManager>.Instance.SpawnPopup(characterSelectPopup);
	}
}
