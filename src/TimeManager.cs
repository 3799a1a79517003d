using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Combines the time-scale requests of several owners into Time.timeScale: the product of their
/// scales, so a pause (0) wins over a slow-motion (0.05). Eases run on unscaled time, because a
/// request may have slowed time almost to a stop.
/// </summary>
public class TimeManager : Singleton<TimeManager> {

	public class TimeRequest {
		public GameObject obj;      // the owner; once null, the request is dropped when its ease ends
		public float scale = 1;

		float from;
		float to;
		float speed;
		float progress = 1;         // 0..1 through the current ease; 1 = no ease running

		/// <summary>
		/// Eases scale from one value to another; speed is the share of the ease done per real
		/// second, so 20 takes 0.05 s and 3 a third of a second.
		/// </summary>
		public void Lerp(float from, float to, float speed) {
			this.from = from;
			this.to = to;
			this.speed = speed;
			progress = 0;
			scale = from;
		}

		public bool easing {
			get { return progress < 1; }
		}

		public void Step(float realDelta) {
			if (progress >= 1) return;
			progress = speed > 0 ? Mathf.Clamp01(progress + realDelta * speed) : 1;
			scale = Mathf.Lerp(from, to, progress);
		}
	}

	public List<TimeRequest> requests = new List<TimeRequest>();

	public TimeRequest MakeRequest(GameObject owner) {
		TimeRequest request = new TimeRequest();
		request.obj = owner;
		requests.Add(request);
		return request;
	}

	void Awake() {
		UpdateTimeScale();
	}

	void Update() {
		for (int i = requests.Count - 1; i >= 0; i--) {
			requests[i].Step(Time.unscaledDeltaTime);
			// A released (or destroyed) owner's request goes once its ease back has finished.
			if (requests[i].obj == null && !requests[i].easing) {
				requests.RemoveAt(i);
			}
		}
		UpdateTimeScale();
	}

	/// <summary>
	/// Writes the product of all requests to Time.timeScale at once, so a pause takes effect in the
	/// same frame.
	/// </summary>
	public void UpdateTimeScale() {
		float timeScale = 1;
		for (int i = 0; i < requests.Count; i++) {
			timeScale *= Mathf.Max(requests[i].scale, 0);
		}
		Time.timeScale = timeScale;
	}
}
