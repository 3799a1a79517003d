/*
 * Chooses the game language on Start, using either the system language or English. Any language
 * missing from availableLanguages falls back to English. The language name is handed to NGUI's
 * Localization, and a static CultureInfo is set for number formatting elsewhere.
 */
using UnityEngine;
using System;
using System.Globalization;

public class LocalisationManager : Singleton<LocalisationManager> {
	
	/// <summary>
	/// This is static so formatting code can read it without the instance. It stays null until
	/// ChangeLanguage has run.
	/// </summary>
	public static CultureInfo		currentCulture;
	public SystemLanguage			currentLanguage = SystemLanguage.English;
	public bool						detectOnStart;
	
	public System.Collections.Generic.List<SystemLanguage>		availableLanguages;

	public SystemLanguage			setLanguage;
	[Button(typeof(LocalisationManager), "DebugSetLanguage")]
	public bool						debugSetLanguage;
	
	// === SETUP ===
	void Start () {
		
		if (detectOnStart) {
			ChangeLanguage(Application.systemLanguage);
		} else {
			ChangeLanguage(SystemLanguage.English);
		}
	}
	
	public void ChangeLanguage(SystemLanguage newLanguage) {
		if (!availableLanguages.Contains(newLanguage)) {
			newLanguage = SystemLanguage.English;
		}
		
		// Localization receives the enum name, such as "French", so the language keys must match
		// those names.
		Localization.language = newLanguage.ToString();
		currentLanguage = newLanguage;
		
		string cultureString;
		
		if (currentLanguage == SystemLanguage.French) {
			cultureString = "fr-FR";
		} else if (currentLanguage == SystemLanguage.Spanish) {
			cultureString = "es-ES";
		} else if (currentLanguage == SystemLanguage.Italian) {
			cultureString = "it-IT";
		} else if (currentLanguage == SystemLanguage.German) {
			cultureString = "de-DE";
		} else {
			// Any other language, including an available one not listed above, formats numbers as
			// en-US.
			cultureString = "en-US";
		}
		
		currentCulture = CultureInfo.GetCultureInfo(cultureString);
	}
	
	public void DebugSetLanguage() {
		ChangeLanguage(setLanguage);
	}
}
