using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The blur image effect on the main camera, used behind the GUI screens. Screens add a request
/// each; the strongest request's scale (1 = full) sets the blur. With smart scaling on it works
/// out the downsample, iterations and size of the blur from its strength. With no request left it
/// switches itself off.
/// </summary>
public class Blur : MonoBehaviour {

	public class BlurRequest {
		public GameObject obj;
		public float scale;

		public BlurRequest(GameObject obj) {
			this.obj = obj;
		}
	}

	public enum BlurType {
		StandardGauss = 0,
		SgxGauss = 1,
	}

	// How smart scaling trades quality for speed as the blur grows.
	public enum SmartScalingMode {
		Quality,
		Balanced,
		Performance,
		Fastest,
	}

	public List<BlurRequest> blurRequests = new List<BlurRequest>();

	public bool blurEnabled = true;
	public float targetBlur = 10;
	public bool scaleWithScreenWidth = true;
	public float referenceWidth = 1024;	// the screen width targetBlur is tuned for
	public bool applyScale = true;	// follow the transitions' scale, or jump to full

	public bool smartScaling;
	public SmartScalingMode smartScalingMode;
	public int downsample = 1;
	public int blurIterations = 2;
	public float blurSize = 3;
	public BlurType blurType = BlurType.StandardGauss;
	public FilterMode filterMode = FilterMode.Bilinear;
	public bool fragDownSample;

	// How often the effect redraws; the debug page sets them.
	public bool autoFrameRate = true;
	public int pausedFrameRate = 0;	// 0 = draw once and keep the image
	public int unpausedFrameRate = 30;
	public int transitionFrameRate = 60;
	public int updateFrameRate = 30;

	/// <summary>
	/// The strongest request, 0..1.
	/// </summary>
	public float scale {
		get {
			float max = 0;
			for (int i = 0; i < blurRequests.Count; i++) {
				max = Mathf.Max(max, blurRequests[i].scale);
			}
			return Mathf.Clamp01(max);
		}
	}

	void Update() {
		// A request whose screen object is gone holds nothing any more.
		for (int i = blurRequests.Count - 1; i >= 0; i--) {
			if (blurRequests[i].obj == null) blurRequests.RemoveAt(i);
		}

		if (smartScaling) {
			float amount = scale;
			if (!applyScale && amount > 0) amount = 1;
			float blur = blurEnabled ? targetBlur * amount : 0;
			if (scaleWithScreenWidth) blur *= Screen.width / referenceWidth;

			// Stronger blurs are done on smaller copies: each mode halves the image one step
			// sooner, and the size left over is spread over the iterations.
			int step = (int)smartScalingMode;
			downsample = Mathf.Clamp(Mathf.FloorToInt(blur / (8 - step * 2)), 0, 5);
			blurIterations = Mathf.Clamp(Mathf.CeilToInt(blur / (4 << downsample)), 1, 5 - step);
			blurSize = Mathf.Clamp(blur / ((1 << downsample) * blurIterations), 0, 20);
		}

		// With nothing asking for it the effect switches itself off.
		if (blurRequests.Count == 0) {
			enabled = false;
		}
	}
}
