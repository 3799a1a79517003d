using UnityEngine;

/// <summary>
/// One terrain segment, from startPoint to endPoint, eased by shape. A chasm keypoint is a gap in
/// the hill whose floor lies MeshGenerator.meshHeight below the line between its two ends. A
/// default Keypoint has zero width, which is what the lookups return when nothing covers x.
/// </summary>
[System.Serializable]
public struct Keypoint {
	public Vector2 startPoint;
	public Vector2 endPoint;
	public HillShape shape;

	// Chasm
	public bool isChasm;
	public bool chasmHasWarningSign;
	public float chasmWarningSignDistance;
	public bool chasmHasRamp;

	// Items placed along with this segment
	public bool hasPatterns;
	public ItemPatternEmbed itemPatterns;

	public float start { get { return startPoint.x; } }
	public float width { get { return endPoint.x - startPoint.x; } }
	// The height change over the segment (negative downhill)
	public float height { get { return endPoint.y - startPoint.y; } }

	public Vector2 centerPoint { get { return (startPoint + endPoint) / 2; } }
	// The segment's bounding box
	public Vector2 position { get { return centerPoint; } }
	public Vector2 size { get { return new Vector2(width, Mathf.Abs(height)); } }

	/// <summary>
	/// The hill surface at x, the same curve WarpToTerrain bends props along. x is kept within
	/// the segment, where every shape is defined.
	/// </summary>
	public float HeightAt (float x) {
		return Utilities.EaseCurve(shape, startPoint.y, height, Mathf.Clamp(x - start, 0, width), width);
	}

	public override string ToString () {
		return string.Format("{0:0.0},{1:0.0} > {2:0.0},{3:0.0} {4}{5}", startPoint.x, startPoint.y, endPoint.x, endPoint.y, shape, isChasm ? " chasm" : "");
	}
}
