using UnityEngine;

/// <summary>
/// The main camera. It follows the player, or the tracking point instead (a chasm zoom, the
/// scripted capture camera), blending between the two over a given time. It shakes, zooms in for
/// the pause screens, fits the FOV to the screen's aspect ratio and keeps the bounds of what it
/// sees on the z = 0 plane.
/// </summary>
public class CameraScript : Singleton<CameraScript> {

	public Blur blur;
	public Transform trackingTrans;

	public Vector3 offset = new Vector3(6, 2, -30);	// from the followed point
	public float followSpeed = 8;
	public float fieldOfView = 40;	// designed for designAspect
	public float designAspect = 16f / 9f;
	public float titleScreenFOV = 30;
	public float chasmFov = 25;
	public float fovSpeed = 2;

	[Header("Pause zoom")]
	public Vector3 pauseOffset = new Vector3(0, 0, 12);
	[Range(0, 1)]
	public float pauseScale;
	public bool useCustomOffset;
	public Vector3 customOffset;

	[Header("Bounds")]
	public float itemBoundsMargin = 10;	// items are recycled this far behind the view
	public Bounds cameraBounds;
	public Bounds cameraBoundsItems;

	bool trackPlayer = true;
	float blend = 1;	// 0..1 from the old focus to the new one
	float blendSpeed;
	bool blendEase;
	Vector3 blendStart;
	Vector3 focus;

	float baseFov;	// FOV the blend starts from
	float targetFov;	// 0 = the default FOV for this aspect

	float shakeStrength;
	float shakeTime;
	float shakeDuration;

	Camera thisCamera;
	Transform thisTrans;

	void Awake() {
		thisCamera = camera;
		thisTrans = transform;
		ScaleFOV();
		baseFov = thisCamera.fieldOfView;
		focus = FollowPoint();
		UpdateBounds();
	}

	public void Shake(float strength, float duration) {
		// A weaker shake does not cut short a stronger one still running.
		if (shakeTime > 0 && strength * duration < shakeStrength * shakeTime) return;
		shakeStrength = strength;
		shakeDuration = duration;
		shakeTime = duration;
	}

	/// <summary>
	/// Follows the player (true) or the tracking point (false), blending there over time seconds.
	/// fov above 0 is the FOV to reach; 0 goes back to the default one. ease smooths the blend in
	/// and out; otherwise it is linear.
	/// </summary>
	public void TrackPlayer(bool track, float time = 0, float fov = 0, bool ease = false) {
		trackPlayer = track;
		blendStart = focus;
		baseFov = thisCamera.fieldOfView;
		targetFov = fov;
		blendEase = ease;
		if (time > 0) {
			blend = 0;
			blendSpeed = 1 / time;
		} else {
			blend = 1;
		}
	}

	/// <summary>
	/// The vertical FOV that shows as much width on this screen as designFov shows at the design
	/// aspect ratio. This and ScaleFOV use camera, not thisCamera: UpdateTitleFov calls them in
	/// edit mode too, where Awake has not run.
	/// </summary>
	public float CalculateFOV(float designFov) {
		float halfWidth = Mathf.Tan(designFov * 0.5f * Mathf.Deg2Rad) * designAspect;
		return 2 * Mathf.Atan(halfWidth / camera.aspect) * Mathf.Rad2Deg;
	}

	/// <summary>
	/// The other way round: the design FOV that gives fov at this aspect ratio.
	/// </summary>
	public float CalculateInverseFOV(float fov, float aspect) {
		float halfWidth = Mathf.Tan(fov * 0.5f * Mathf.Deg2Rad) * aspect;
		return 2 * Mathf.Atan(halfWidth / designAspect) * Mathf.Rad2Deg;
	}

	/// <summary>
	/// Fits this camera's FOV to the current aspect ratio.
	/// </summary>
	public void ScaleFOV() {
		camera.fieldOfView = CalculateFOV(fieldOfView);
	}

	/// <summary>
	/// How far x lies outside the camera's view (or the item bounds), 0 when inside.
	/// </summary>
	public static float DistanceOutsideOfView(float x, bool itemBounds) {
		Bounds bounds = itemBounds ? Singleton<CameraScript>.Instance.cameraBoundsItems : Singleton<CameraScript>.Instance.cameraBounds;
		if (x < bounds.min.x) return bounds.min.x - x;
		if (x > bounds.max.x) return x - bounds.max.x;
		return 0;
	}

	Vector3 FollowPoint() {
		if (!trackPlayer && trackingTrans != null) return trackingTrans.position;
		return Singleton<Player>.Instance.transform.position;
	}

	// The FOV is set in Update, so scripts that set it later in the frame (the scripted capture
	// camera) win.
	// The title screen has its own, wider or closer, FOV; the change to the ride's FOV is eased.
	void Update() {
		float designFov = fieldOfView;
		if (Singleton<GameStateManager>.Instance.currentGameState == GameState.TitleScreen) {
			designFov = titleScreenFOV;
		}
		float fov = targetFov > 0 ? targetFov : CalculateFOV(designFov);
		if (blend < 1) {
			thisCamera.fieldOfView = Mathf.Lerp(baseFov, fov, blend);
		} else {
			thisCamera.fieldOfView = Mathf.Lerp(thisCamera.fieldOfView, fov, Mathf.Clamp01(Time.unscaledDeltaTime * fovSpeed));
		}
	}

	void LateUpdate() {
		// Blends run on real time so the pause zoom and a slowed game still move the camera.
		float realDelta = Time.unscaledDeltaTime;

		Vector3 target = FollowPoint();
		if (blend < 1) {
			blend = Mathf.Clamp01(blend + realDelta * blendSpeed);
			float t = blendEase ? blend * blend * (3 - 2 * blend) : blend;
			focus = Vector3.Lerp(blendStart, target, t);
		} else if (trackPlayer) {
			// The player moves fast, so only y is eased; x stays locked to keep the rider in place.
			focus = new Vector3(target.x, Mathf.Lerp(focus.y, target.y, Mathf.Clamp01(Time.deltaTime * followSpeed)), target.z);
		} else {
			focus = target;
		}

		Vector3 zoom = Vector3.Lerp(Vector3.zero, useCustomOffset ? customOffset : pauseOffset, pauseScale);
		Vector3 position = new Vector3(focus.x, focus.y, 0) + offset + zoom;

		if (shakeTime > 0) {
			shakeTime -= Time.deltaTime;
			float strength = shakeStrength * Mathf.Clamp01(shakeTime / shakeDuration);
			position += new Vector3(Random.Range(-strength, strength), Random.Range(-strength, strength), 0);
		}
		thisTrans.position = position;

		UpdateBounds();
	}

	/// <summary>
	/// What the camera sees on the z = 0 plane, where the rider, items and weather are.
	/// </summary>
	void UpdateBounds() {
		float distance = Mathf.Abs(thisTrans.position.z);
		float halfHeight = distance * Mathf.Tan(thisCamera.fieldOfView * 0.5f * Mathf.Deg2Rad);
		float halfWidth = halfHeight * thisCamera.aspect;
		Vector3 center = new Vector3(thisTrans.position.x, thisTrans.position.y, 0);
		cameraBounds = new Bounds(center, new Vector3(halfWidth * 2, halfHeight * 2, 0));
		cameraBoundsItems = new Bounds(center, new Vector3((halfWidth + itemBoundsMargin) * 2, (halfHeight + itemBoundsMargin) * 2, 0));
	}
}
