using UnityEngine;

/// <summary>
/// An info button: a tap opens a popup in the middle of the screen with the title over the
/// message (a localisation key).
/// </summary>
public class ShowDialog : MonoBehaviour {

	public string title;
	public string message;
	[Localize]
	public string dismissText = "";
	public int width = 400;

	public void OnClick() {
		Singleton<PopupNotificationManager>.Instance.SpawnPopup(title + "\n" + Localization.Get(message), dismissText, null, width, 0, Vector3.zero,
			PopupNotification.AnchorEdge.bottom, PopupNotification.AnchorType.AnchorToScreen, UIAnchor.Side.Center);
	}
}
