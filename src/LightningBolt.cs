using UnityEngine;
using System.Collections.Generic;

public class LightningBolt : MonoBehaviour
{
	public CustomLineRenderer lineRenderer;

	// how tall you want the bolt going to be
	public float boltHeight = 600f;

	// how much you want it to shift left-right
	public float sway = 300f;

	// avoid values above 0.04f - it's too jaggedy.
	public float jaggedness = 0.003f;

	// how many detailed segments of the bolt you want
	public int resolution = 20;

	// size of the bolt
	public float boltThicknessStart = 20f;
	public float boltThicknessEnd = 5f;

	// colour of the bolt (alpha blended on outer edges)
	public Color boltColorStart = new Color(1, 1, 1, 0);
	public Color boltColorEnd = Color.white;

	// what looks better - you decide!
	public bool randomiseOnEnable = true;

	private void Awake()
	{
		lineRenderer = gameObject.GetComponent<CustomLineRenderer>();
		lineRenderer.SetVertexCount(2);
		lineRenderer.SetPosition(0, Vector3.zero);
		lineRenderer.SetPosition(1, Vector3.zero);
	}

	private void OnEnable()
	{
		LightningFlash();
	}

	public Transform lightningOrigin;

	[System.NonSerialized]
	public List<Vector2> points;

	public bool fadeWidthWithAlpha;

	[Button(typeof(LightningBolt), "LightningFlash")]
	public bool generateLightningFlash;

	/// <summary>
	/// Every call counts as one strike in both the current-run and profile stats, including calls
	/// from OnEnable and the inspector button.
	/// </summary>
	public void LightningFlash() // fire a lovely bolt of gleaming lightning!
	{
		// Resets this object to the origin so the world-space points set below are drawn where
		// they were computed.
		transform.position = Vector3.zero;
		// With randomiseOnEnable off, the previously generated points are drawn again once there
		// are some.
		if (randomiseOnEnable || points == null)
			points = CalculateBoltPoints(lightningOrigin.transform.position + Vector3.right * UnityEngine.Random.Range(-1000f, 1000f), lightningOrigin.transform.position - Vector3.up * boltHeight);

		lineRenderer.SetVertexCount(points.Count);
		lineRenderer.SetWidth (boltThicknessStart, boltThicknessEnd);
		lineRenderer.SetColor (boltColorStart, boltColorEnd);
		for (int ii = 0; ii < points.Count; ii++)
		{
			lineRenderer.SetPosition(ii, new Vector3(points[ii].x, points[ii].y, lightningOrigin.transform.position.z));
		}
		Singleton<StatsManager>.Instance.currentRun.lightningStrikes++;
		Singleton<StatsManager>.Instance.statsProfile._lightningStrikes++;
	}

	// A bolt-generating function
	List<Vector2> CalculateBoltPoints(Vector2 source, Vector2 dest)
	{
		List<Vector2> points = new List<Vector2>();
		List<float> offsets = new List<float>();

		Vector2 vector = dest - source;
		// Unit perpendicular to the bolt line; sideways displacement is applied along it.
		Vector2 normal = new Vector2(vector.y, -vector.x);
		normal.Normalize();

		float length = vector.magnitude;

		// generate offsets from the main line
		offsets.Add(0);
		// Offset 0 plus `resolution` random fractions, sorted so the points advance from source to
		// dest.
		for (int ii = 0; ii < resolution; ii++)
		{
			offsets.Add(UnityEngine.Random.Range(0f, 1f));
		}

		offsets.Sort();
		points.Add(source);

		float prevDisplacement = 0;
		for (int ii = 1; ii < offsets.Count; ii++)
		{
			// Scale is tiny, so each point mostly keeps the previous displacement: length 600,
			// jaggedness 0.003 and a gap of 0.05 give 0.09, so 91% carries over. Past offset 0.95
			// the envelope tapers to 0 at the end, e.g. 0.975 gives 0.5.
			float scale = length * jaggedness * (offsets[ii] - offsets[ii-1]);

			// defines the normal offset for the bolt at this position
            float envelope = (offsets[ii] > 0.95f)?20.0f * (1-offsets[ii]) : 1;

			// used to prevent sharp angles by ensuring very close positions also have small perpendicular variation
			float displacement = UnityEngine.Random.Range(-sway, sway);

			displacement -= (displacement - prevDisplacement) * (1 - scale);
			displacement *= envelope;

			Vector2 point = source + offsets[ii] * vector + displacement * normal;
			points.Add(point);
			prevDisplacement = displacement;
		}

		// Dest is added on top of source and `resolution` points, so the bolt has resolution + 2
		// vertices.
		points.Add(dest);

		return points;
	}

	/// <summary>
	/// Multiplying the colours also scales their alpha, so an alpha of 0 hides the bolt.
	/// </summary>
	public void UpdateAlpha(float alpha)
	{
		lineRenderer.SetColor(boltColorStart * alpha, boltColorEnd * alpha);
		if (fadeWidthWithAlpha)
			lineRenderer.SetWidth(boltThicknessStart * alpha, boltThicknessEnd * alpha);
	}
}
