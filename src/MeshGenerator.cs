using UnityEngine;
using System.Collections.Generic;
using Options;

/// <summary>
/// Builds the terrain's mesh and its EdgeCollider2D from TerrainManager's keypoints. The object
/// sits on the terrain layer, tagged "Terrain". The collider follows the hill's surface line,
/// dropping meshHeight into each chasm. The mesh is the surface running from z = 0 towards the
/// camera for curveDepth units, falling away along a CircIn curve plus slopeAdjust per unit of
/// depth (WarpToTerrain and SpriteShadowFlat bend props and shadows the same way), then a front
/// face meshHeight deep. Ice zones are coloured with iceColor.
/// </summary>
[RequireComponent(typeof(MeshFilter))]
[RequireComponent(typeof(EdgeCollider2D))]
public class MeshGenerator : Singleton<MeshGenerator> {

	public float curveDepth = 10;
	public float slopeAdjust = 0.2f;
	public float meshHeight = 20;

	// Distance between columns of vertices along x
	public float vertexSpacing = 1;
	// Rows of vertices across the curved surface
	public int depthSegments = 4;
	public float uvScale = 10;
	public Color snowColor = Color.white;
	public Color iceColor = new Color(0.75f, 0.9f, 1f, 1f);

	Mesh mesh;
	EdgeCollider2D edgeCollider;
	List<Vector2> line = new List<Vector2>();

	public void Build (List<Keypoint> points) {
		if (mesh == null) {
			mesh = new Mesh();
			mesh.name = "Terrain";
			GetComponent<MeshFilter>().sharedMesh = mesh;
			edgeCollider = GetComponent<EdgeCollider2D>();
		}

		// Surface line
		line.Clear();
		Vector2 down = Vector2.up * -meshHeight;
		for (int i = 0; i < points.Count; i++) {
			Keypoint k = points[i];
			if (k.isChasm) {
				line.Add(k.startPoint);
				line.Add(k.startPoint + down);
				line.Add(k.endPoint + down);
			} else {
				int steps = Mathf.Max(1, Mathf.CeilToInt(k.width / vertexSpacing));
				for (int s = 0; s < steps; s++) {
					float x = k.start + k.width * s / steps;
					line.Add(new Vector2(x, k.HeightAt(x)));
				}
			}
		}
		line.Add(points[points.Count - 1].endPoint);

		// Collider, in the object's space
		Vector2 origin = transform.position;
		Vector2[] edgePoints = new Vector2[line.Count];
		for (int i = 0; i < line.Count; i++) {
			edgePoints[i] = line[i] - origin;
		}
		edgeCollider.points = edgePoints;

		// Mesh: per column, depthSegments + 1 rows over the curve and one at the bottom of the front
		int rows = depthSegments + 2;
		Vector3[] vertices = new Vector3[line.Count * rows];
		Vector2[] uv = new Vector2[vertices.Length];
		Color[] colors = new Color[vertices.Length];
		int[] triangles = new int[(line.Count - 1) * (rows - 1) * 6];

		int t = 0;
		for (int c = 0; c < line.Count; c++) {
			Vector2 p = line[c] - origin;
			Color color = IceZone.Contains(line[c].x) ? iceColor : snowColor;

			for (int r = 0; r < rows; r++) {
				int v = c * rows + r;
				// The curve is sampled over 0..1, so its last row is exactly at its end
				float f = (float)Mathf.Min(r, depthSegments) / depthSegments;
				float depth = curveDepth * f;
				float y = p.y - (Utilities.EaseCurve(HillShape.CircIn, 0, curveDepth, f, 1) + depth * slopeAdjust);
				if (r == rows - 1) {
					y -= meshHeight;
				}
				vertices[v] = new Vector3(p.x, y, -depth);
				uv[v] = new Vector2(line[c].x / uvScale, (float)r / (rows - 1));
				colors[v] = color;

				if (c > 0 && r > 0) {
					int left = v - rows;
					triangles[t++] = left - 1;
					triangles[t++] = left;
					triangles[t++] = v - 1;
					triangles[t++] = v - 1;
					triangles[t++] = left;
					triangles[t++] = v;
				}
			}
		}

		mesh.Clear();
		mesh.vertices = vertices;
		mesh.uv = uv;
		mesh.colors = colors;
		mesh.triangles = triangles;
		mesh.RecalculateBounds();
	}
}
