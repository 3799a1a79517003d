using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Short on-screen notices (e.g. from the debug menu), newest last. Each shows for messageTime
/// real seconds, so they also fade out while the game is paused; at most maxMessages show.
/// </summary>
public class MessageList : Singleton<MessageList> {

	public UILabel label;
	public float messageTime = 3;
	public int maxMessages = 5;

	private List<string> messages = new List<string>();
	private List<float> endTimes = new List<float>();

	public void AddMessage(string text) {
		messages.Add(text);
		endTimes.Add(Time.realtimeSinceStartup + messageTime);
		if (messages.Count > maxMessages) {
			messages.RemoveAt(0);
			endTimes.RemoveAt(0);
		}
		UpdateLabel();
	}

	// Messages end in the order they came, one a frame at most
	void Update() {
		if (endTimes.Count > 0 && Time.realtimeSinceStartup >= endTimes[0]) {
			messages.RemoveAt(0);
			endTimes.RemoveAt(0);
			UpdateLabel();
		}
	}

	private void UpdateLabel() {
		label.text = string.Join("\n", messages.ToArray());
	}
}
