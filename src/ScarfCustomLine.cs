/*
 * Simulates a scarf as a chain of joints dragged behind this transform in the XY plane. It draws
 * the chain through a CustomLineRenderer on a separate object under a shared "Scarfs" root. Each
 * LateUpdate, joint 0 snaps to the transform and every later joint is pulled to sit segmentLength
 * behind the one before it. Optional gravity and a sine flutter across the player's velocity are
 * applied. segmentLength is built from lengthScale, which is set externally, and
 * segmentLengthModifier, which AnimateLength tweens. Enabling and disabling toggle the line
 * object.
 */
using UnityEngine;

public class ScarfCustomLine : MonoBehaviour
{
	public string scarfName;
	[Range(0, 1)] public float lengthScale;
	public int scarfJointResolution;
	public int scarfLength;
	public float startThickness;
	public float endThickness;
	public Material playerMaterial;
	public Vector2 uvScale;
	public float flutterHeight;
	public float flutterSpeed;
	public bool useGravity;
	public float gravityMultiplier;

	public bool fixedLength;
	public bool warningAboutFixedLength;

	public Transform attachedObject;

	[System.NonSerialized] public float segmentLength;

	public Color colorTint = Color.white;

	public bool allowFlutter = true;
	[System.NonSerialized] public float segmentLengthModifier = 1;

	public bool pinchEnd = true;
	private int numberOfJoints;
	private float segmentLengthStart;
	private float segmentLengthMin;

	private Vector3 currentPosition;

	//which way the segment will drag
	private float[] x;
	private float[] y;
	/// <summary>
	/// A field shared as the loop counter by Start and LateUpdate.
	/// </summary>
	private int i;

	//flutter
	private float angle;
	private float flutterValue;

	//physics
	private float playerVelocity;
	private Vector3 playerVelocityCross;



	private CustomLineRenderer lineRenderer;
	private Transform thisTrans;
	private GameObject thisObj;
	private Player player;
	private GameObject lineObj;
	private MeshRenderer lineMeshRenderer;
	private static GameObject scarfPool;

	public void SetThickness(float thickness)
	{
		startThickness = thickness;
		endThickness = thickness;

		if (lineRenderer != null)
		{
			lineRenderer.SetWidth(thickness, thickness);

			
			if (pinchEnd)
			{
				lineRenderer.SetWidth(numberOfJoints - 1, 0);
			}
		}
	}

	void Awake()
	{
		thisTrans = transform;
		thisObj = gameObject;
		player = Singleton<Player>.Instance;
	}

	void Start()
	{
		// For example, scarfLength 4 and resolution 5 give 20 joints and a segmentLengthStart of
		// 0.16. flutterHeight is rescaled in place, so the inspector value is 300 times the world
		// amplitude.
		numberOfJoints = scarfLength * scarfJointResolution;
		segmentLengthStart = 0.8f / scarfJointResolution;
		flutterHeight = flutterHeight / 300;

		x = new float[numberOfJoints];
		y = new float[numberOfJoints];

		// Static, so every scarf shares the one root created by the first scarf to start.
		if (scarfPool == null)
		{
			scarfPool = new GameObject("Scarfs");
		}

		lineObj = new GameObject(scarfName);
		lineObj.transform.parent = scarfPool.transform;
		
		lineRenderer = lineObj.AddComponent<CustomLineRenderer>();
		lineMeshRenderer = lineObj.GetComponent<MeshRenderer>();
		lineMeshRenderer.material = playerMaterial;
		
		lineRenderer.SetVertexCount(numberOfJoints);
		lineRenderer.SetWidth(startThickness, endThickness);
		lineRenderer.SetColor(colorTint, colorTint);

		if (pinchEnd)
		{
			lineRenderer.SetWidth(numberOfJoints - 1, 0);
		}

		currentPosition = thisTrans.position;

		dragSegment(0, currentPosition.x, currentPosition.y, true);
		
		// Lays the chain out once, so the renderer has positions before the first LateUpdate.
		for (i = 0; i < numberOfJoints - 1; i++)
		{
			dragSegment(i + 1, x[i], y[i], false);
		}

		if (fixedLength && warningAboutFixedLength)
		{
			Debug.LogWarning("Scarf has fixed length. Consider disabling before build.");
		}

		// With fixedLength, segmentLength keeps whatever was set externally; otherwise LateUpdate
		// recomputes it every frame.
		if (!fixedLength)
		{
			segmentLength = 0;
		}
	}

	void OnEnable()
	{
		if (lineObj != null)
		{
			lineObj.SetActive(true);
		}
	}

	void OnDisable()
	{
		LeanTween.cancel(thisObj);
		if (lineObj != null)
		{
			lineObj.SetActive(false);
		}
	}

	void LateUpdate()
	{
		if(!fixedLength)
		{
			// With lengthScale 0.5, modifier 1 and start 0.16, each segment is 0.08 long.
			segmentLength = segmentLengthMin + segmentLengthStart * lengthScale * segmentLengthModifier;
		}

		playerVelocityCross = Vector3.Cross(player.currentVelocity, Vector3.forward).normalized;

		currentPosition = thisTrans.position;
		// The flutter phase runs faster with speed: 10*flutterSpeed degrees per second at
		// speedScale 0, and 30*flutterSpeed at speedScale 1.
		angle += flutterSpeed * Time.deltaTime * (10 + (20 * player.speedScale));
		if (angle > 360) { angle -= 360; }
		
		// The amplitude grows from half of flutterHeight at rest to the full value at speedScale
		// 1.
		flutterValue = Mathf.Sin(angle * Mathf.Deg2Rad) * ((flutterHeight / 2) + (flutterHeight / 2) * player.speedScale);

		dragSegment(0, currentPosition.x, currentPosition.y, true);
		
		for (i = 0; i < numberOfJoints - 1; i++)
		{
			dragSegment(i + 1, x[i], y[i], false);
		}

		// UV x is scaled by the total chain length, so the texture tiles with length instead of
		// stretching.
		lineRenderer.uvScale.x = segmentLength * numberOfJoints * uvScale.x;
		lineRenderer.uvScale.y = uvScale.y;

		if (attachedObject != null)
		{
			// attachedObject follows the last joint.
			attachedObject.position = lineRenderer.GetPosition(numberOfJoints - 1);
		}
	}

	/// <summary>
	/// Follow-the-leader: moves joint i along the line toward its leader point until it is exactly
	/// segmentLength away. With the leader at (0,0), the joint at (3,4) and a length of 1, the
	/// angle points from joint to leader and the joint lands at (0.6,0.8).
	/// </summary>
	private Vector3 dragSegment(int i, float xin, float yin, bool init)
	{
		if (init)
		{
			x[i] = xin;
			y[i] = yin;
		}
		else
		{
			float dx = xin - x[i];
			float dy = yin - y[i];
			float angle = Mathf.Atan2(dy, dx);

			x[i] = xin - Mathf.Cos(angle) * segmentLength;
			y[i] = yin - Mathf.Sin(angle) * segmentLength;

			//fake ass gravity
			if (useGravity)
			{
				y[i] = y[i] - gravityMultiplier * Time.deltaTime;
			}
		}

		// Flutter only touches joints up to scarfJointResolution, with the offset growing as
		// i/(2*resolution). With resolution 5, joint 0 gets none and joint 5 gets half of
		// flutterValue. The offset is stored in x and y, so it also pulls the joints behind it.
		if (allowFlutter && Time.timeScale > 0)
		{
			float largeNTriangle = (scarfJointResolution * 2);
			float nFromStart = i * 1f;

			if (i <= scarfJointResolution)
			{
				if (i <= largeNTriangle)
				{
					y[i] = y[i] + playerVelocityCross.y * (flutterValue * (nFromStart / largeNTriangle));
					x[i] = x[i] + playerVelocityCross.x * (flutterValue * (nFromStart / largeNTriangle));
				}
				else
				{
					y[i] = y[i] + playerVelocityCross.y * (flutterValue * (scarfJointResolution - nFromStart) / largeNTriangle);
					x[i] = x[i] + playerVelocityCross.x * (flutterValue * (nFromStart / largeNTriangle));
				}
			}
		}
		
		Vector3 position = new Vector3(x[i], y[i], thisTrans.position.z);

		lineRenderer.SetPosition(i, position);
		
		return position;
	}

	public void AnimateLength(float lengthStart, float lengthEnd, float time)
	{
		// The tween calls LengthUpdate by name on this object; OnDisable cancels any tweens
		// running on it.
		LeanTween.value(thisObj, "LengthUpdate", lengthStart, lengthEnd, time, new object[] { "ease", LeanTweenType.easeOutQuad });
	}

	private void LengthUpdate(float value)
	{
		segmentLengthModifier = value;
	}

	public void SetColor(Color newColor)
	{
		// The tint is stored so Start applies it even if this is called before the renderer
		// exists.
		colorTint = newColor;
		if (lineRenderer != null)
		{
			lineRenderer.SetColor(newColor, newColor);
		}
	}
}
