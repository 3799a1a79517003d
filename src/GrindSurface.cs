using UnityEngine;

/// <summary>
/// A grind rail (an item on the grind layer with EdgeCollider2D paths in it or its children).
/// start is the rail's right-hand end, where the ride ends, and end its left-hand end; length is
/// the distance along x between them. A part of a longer rail points thisSurface at the surface
/// that owns the whole rail; otherwise thisSurface is itself. The grind counts its whole metres
/// into distanceStat while it runs, and one ride into grindStat when it ends.
/// </summary>
public class GrindSurface : MonoBehaviour {

	public GrindSurface thisSurface;

	public StatValue grindStat;
	public StatValue distanceStat;

	bool grinding;
	float lastX;
	float distance;

	public Vector3 start { get { return Extreme(true); } }
	public Vector3 end { get { return Extreme(false); } }
	public float length { get { return start.x - end.x; } }

	void Awake () {
		if (thisSurface == null) {
			thisSurface = this;
		}
	}

	// The world point of the rail's paths furthest right (or left)
	Vector3 Extreme (bool right) {
		Vector3 best = transform.position;
		bool found = false;
		EdgeCollider2D[] paths = GetComponentsInChildren<EdgeCollider2D>();
		for (int i = 0; i < paths.Length; i++) {
			Vector2[] points = paths[i].points;
			for (int j = 0; j < points.Length; j++) {
				Vector3 p = paths[i].transform.TransformPoint(points[j]);
				if (!found || (right ? p.x > best.x : p.x < best.x)) {
					best = p;
					found = true;
				}
			}
		}
		return best;
	}

	public void UpdateGrind (float x) {
		if (!grinding) {
			grinding = true;
			lastX = x;
			distance = 0;
		}

		distance += Mathf.Max(0, x - lastX);
		lastX = x;

		// Whole metres go to the stat as they are reached
		if (distance >= 1) {
			int metres = (int)distance;
			distanceStat.Add(metres);
			distance -= metres;
		}
	}

	public void EndGrind () {
		if (grinding) {
			grindStat.Add(1);
		}
		grinding = false;
	}
}
