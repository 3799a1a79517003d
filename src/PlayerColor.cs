/*
 * Blends up to four colour requests into the player's glow. Other components claim a slot with
 * MakeRequest and then write color and scale into the returned object. targetRequest folds the
 * occupied slots into one colour and scale. Update eases toward that result and pushes it to the
 * material's _GlowColor and _GlowScale and to the glow flare. In edit mode it snaps to the target
 * instead of easing.
 */
using UnityEngine;

[ExecuteInEditMode]
public class PlayerColor : Singleton<PlayerColor>
{
	// requesting colors
	[System.Serializable]
	public class ColorRequest
	{
		public GameObject obj;
		public Color color;
		[Range(0, 1)] public float scale;
	}
	[Range(0, 1)] public float globalScale;

	public Material playerMaterial;
	public VertexColorGlobal glowFlare;


	public ColorRequest[] colorRequests = new ColorRequest[4];
	private ColorRequest currentRequest = new ColorRequest();
	private ColorRequest mTargetRequest = new ColorRequest();
	/// <summary>
	/// Recomputed on every read, starting from black and 0. Each occupied slot lerps the colour
	/// toward its own colour by its scale, and the scale takes the maximum. For example, red at 0.5
	/// then white at 1 goes black, then (0.5,0,0), then white, with scale 1, so later slots weigh
	/// more.
	/// </summary>
	public ColorRequest targetRequest
	{
		get
		{
			mTargetRequest.scale = 0;
			mTargetRequest.color = Color.black;
			
			for (int i = 0; i < colorRequests.Length; i++)
			{
				if (colorRequests[i].obj == null) { continue; }
				mTargetRequest.color = Color.Lerp(mTargetRequest.color, colorRequests[i].color, colorRequests[i].scale);
				mTargetRequest.scale = Mathf.Max(mTargetRequest.scale, colorRequests[i].scale);
			}
			return mTargetRequest;
		}

	}
	public float flareScale = 0.6f;
	public float lerpSpeed = 2;


	/// <summary>
	/// Returns the slot unchanged if obj already holds index. Otherwise it frees every other slot
	/// held by obj and claims index if it is empty. If the slot is taken, it logs a warning and
	/// returns null. The index must be below colorRequests.Length because it is read before the
	/// bound check.
	/// </summary>
	public ColorRequest MakeRequest(GameObject obj, int index)
	{
		if (colorRequests[index].obj == obj)
		{
			return colorRequests[index];
		}

		// clear past requests
		for (int i = 0; i < colorRequests.Length; i++)
		{
			if (colorRequests[i].obj == obj)
			{
				colorRequests[i].obj = null;
				colorRequests[i].color = Color.black;
				colorRequests[i].scale = 0;
			}
		}

		if (index < colorRequests.Length && colorRequests[index].obj == null)
		{
			colorRequests[index].obj = obj;
			return colorRequests[index];
		}
		Debug.LogWarning(string.Format("Player color request for {0} failed. {1}", obj.name,
		                               (index >= colorRequests.Length ? "index out of range" : "space taken by " + colorRequests[index].obj.name) ));
		return null;
	}

	/// <summary>
	/// Clears the glow on the shared material so it does not persist after this component is
	/// disabled.
	/// </summary>
	void OnDisable()
	{
		playerMaterial.SetColor("_GlowColor", Color.black);
		playerMaterial.SetFloat("_GlowScale", 0);
	}

	void Update()
	{

		// While paused, the glow stays frozen at its last value.
		if (Time.timeScale <= 0)
		{
			return;
		}
		if (Application.isPlaying)
		{
			// Each frame closes deltaTime*lerpSpeed of the gap. At 60 fps with lerpSpeed 2, that
			// is about 3.3% per frame.
			currentRequest.color = Color.Lerp(currentRequest.color, targetRequest.color, Time.deltaTime * lerpSpeed);
			currentRequest.scale = Mathf.Lerp(currentRequest.scale, targetRequest.scale, Time.deltaTime * lerpSpeed);
		}
		else
		{
			currentRequest.color = targetRequest.color;
			currentRequest.scale = targetRequest.scale;
		}
		
		playerMaterial.SetColor("_GlowColor", currentRequest.color);
		playerMaterial.SetFloat("_GlowScale", currentRequest.scale * globalScale);
		// Colour multiplication scales alpha too, so white with flareScale 0.6 and globalScale 1
		// gives (0.6,0.6,0.6,0.6).
		glowFlare.color = currentRequest.color * flareScale * globalScale;
	}
}
