using UnityEngine;
using System.Collections.Generic;

public class PopupNotificationManager : Singleton<PopupNotificationManager> {
	
	// === PUBLIC ATTRIBUTES
	public GameObject							popupPrefab ;							// The popup prefab to instantiate
	public GameObject							poolParent;
	
	public int									initialPoolSize;
	
	// === PRIVATE ATTRIBUTES
	private int											currentPoolSize;
	private List<PopupNotification>						popupInstances = new List<PopupNotification>();
	
	
	// === CALLED ONCE ===
	void Awake () {
		CreatePopupPool();
		Init();
	}
	
	void OnLevelWasLoaded(int level){
		Init();
	}
	
	// Call to deactivate and hide all instances in the pool.
	public void Init() {
		// Deactivates and hides every pooled popup, so a level load never leaves a notice showing
		// from the previous scene.
		for (int count = popupInstances.Count, i = 0; i < count; i++) {
			popupInstances[i].obj.SetActive(false);
			popupInstances[i].Hide(true);
		}
	}
	
	// Creates pool of popup notification objects at game start
	void CreatePopupPool() {
		for (int i = 0; i < initialPoolSize; i++) {
			InstantiatePopup(false);
		}
	}
		
	
	/// <summary>
	/// Convenience overload that packs its arguments into a Settings object; image display is
	/// always off here.
	/// </summary>
	public PopupNotification SpawnPopup(string message, string dismissText, Transform followTrans, int width, int distanceFromObject, Vector3 offset, PopupNotification.AnchorEdge anchorEdge = PopupNotification.AnchorEdge.bottom, PopupNotification.AnchorType anchorType = PopupNotification.AnchorType.AnchorToObject, UIAnchor.Side screenAnchorPosition = UIAnchor.Side.Center, bool spawnHidden = false) {
		PopupNotification.Settings settings = new PopupNotification.Settings();
		settings.message					= message;
		settings.dismissText				= dismissText;
		settings.width						= width;
		settings.distanceFromObject			= distanceFromObject;
		settings.offset						= offset;
		settings.anchorEdge					= anchorEdge;
		settings.anchorType					= anchorType;
		settings.screenAnchorPosition		= screenAnchorPosition;
		settings.followObject				= followTrans;
		settings.showImage					= false;
		return SpawnPopup(settings, spawnHidden);
	}
	
	public PopupNotification SpawnPopup(PopupNotification.Settings settings, bool spawnHidden = false) {
		PopupNotification freePopup = null;
		
		// loop through my popup instances
		for (int i = 0, j = popupInstances.Count; i < j; i++) {
			// set inactive check, otherwise grab first available
			if (!popupInstances[i].obj.activeSelf && freePopup == null) {
				freePopup = popupInstances[i];
				break;
			}
		}
		
		// if there are no popups available in the pool, instantiate a new one
		if ( freePopup == null ) {
			// The pool grows by one whenever every popup is in use, so it never refuses a request
			// but never shrinks either.
			freePopup = InstantiatePopup(false);		
		}
		
		freePopup.settings = settings;
		// The popup's own component GameObject is activated here, unlike Init, which works through
		// its obj field.
		freePopup.gameObject.SetActive(true);
		
		// With spawnHidden the popup is active but Show is left to the caller.
		if (!spawnHidden) {
			freePopup.Show();
		}
		
		return freePopup;
	}
	
	PopupNotification InstantiatePopup(bool makeActive) {
		// Instantiate a new instance of the popup prefab and set its position
		GameObject newPopupObject = Instantiate( popupPrefab, Vector3.zero, Quaternion.identity ) as GameObject;
		newPopupObject.transform.parent = poolParent.transform;
		newPopupObject.transform.localRotation = Quaternion.identity;
		newPopupObject.transform.localScale = Vector3.one;
		// Names are numbered by creation order, so a pool of 3 gives Popup_0, Popup_1 and Popup_2.
		newPopupObject.name = "Popup_"+currentPoolSize;
		
		// Add the instance to the pool
		PopupNotification popup = newPopupObject.GetComponent<PopupNotification>();
		popupInstances.Add(popup);
		
		currentPoolSize++;
		
		// Set the requested active state
		newPopupObject.SetActive(makeActive);
		
		// Return
		return popup;
	}
	
}
