/*
 * Sets up the character selection panel and also runs in edit mode. On enable it sizes the panel's
 * clip region to the UI screen size and re-lays out the grid. The inspector button refreshes every
 * module.
 */
using UnityEngine;

[ExecuteInEditMode]
public class GuiCharacterSelect : Singleton<GuiCharacterSelect> {
	
	[Button(typeof(GuiCharacterSelect), "CreateModules")]
	public bool					createModules;
	[Button(typeof(GuiCharacterSelect), "UpdateModules")]
	public bool					updateModules;
	
	public UIGrid				characterGrid;

	public UIPanel				characterPanel;
	public CharacterSelectModule[]		modules;

	void Awake() {
		characterPanel.transform.localPosition = Vector2.right * 40;
	}
	
	void OnEnable() {
		ResizePanel( GUIManager.Instance.screenSizeUI );
	}
		
	// ===== Utility FUNCTIONS ======	
	
	public void CreateModules() {
	}
	
	public void UpdateModules() {
		for (int i = 0; i < modules.Length; i++) {
			modules[i].UpdateModule();
		}
	}
	
	public void ResizePanel(Vector2 screenSize) {
		// The clip region is centred on the origin and covers the full UI screen. Resetting
		// clipOffset removes any leftover scroll shift before the grid is repositioned.
		characterPanel.baseClipRegion = new Vector4(0, 0, screenSize.x, screenSize.y);
		characterPanel.clipOffset = Vector2.zero;
		
		characterGrid.Reposition();
	}
}
