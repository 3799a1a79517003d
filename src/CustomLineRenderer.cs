using UnityEngine;

/// <summary>
/// Draws a polyline as a strip mesh, like LineRenderer, in this object's own space (callers keep
/// the object at the origin). Each point has its own width, so one end can be pinched; colours
/// blend from start to end. The mesh is rebuilt in LateUpdate when something changed.
/// </summary>
public class CustomLineRenderer : MonoBehaviour {

	// u runs from 0 to uvScale.x along the line, v from 0 to uvScale.y across it.
	public Vector2 uvScale = new Vector2(1, 1);

	private Vector3[] positions = new Vector3[0];
	private float[] widths = new float[0];
	private float startWidth = 1;
	private float endWidth = 1;
	private Color startColor = Color.white;
	private Color endColor = Color.white;
	private Mesh mesh;
	private bool changed;
	private Vector2 previousUvScale;

	void Awake() {
		MeshFilter filter = GetComponent<MeshFilter>();
		if (filter == null) {
			filter = gameObject.AddComponent<MeshFilter>();
		}
		if (GetComponent<MeshRenderer>() == null) {
			gameObject.AddComponent<MeshRenderer>();
		}
		mesh = new Mesh();
		filter.sharedMesh = mesh;
	}

	// Keeps the points already set; every width goes back to the start-to-end blend.
	public void SetVertexCount(int count) {
		Vector3[] newPositions = new Vector3[count];
		for (int i = 0; i < count && i < positions.Length; i++) {
			newPositions[i] = positions[i];
		}
		positions = newPositions;
		widths = new float[count];
		SetWidth(startWidth, endWidth);
	}

	public void SetPosition(int index, Vector3 position) {
		positions[index] = position;
		changed = true;
	}

	public Vector3 GetPosition(int index) {
		return positions[index];
	}

	public void SetWidth(float start, float end) {
		startWidth = start;
		endWidth = end;
		for (int i = 0; i < widths.Length; i++) {
			widths[i] = widths.Length > 1 ? Mathf.Lerp(start, end, i / (float)(widths.Length - 1)) : start;
		}
		changed = true;
	}

	// The width at one point only, e.g. 0 at the last point pinches the end.
	public void SetWidth(int index, float width) {
		widths[index] = width;
		changed = true;
	}

	public void SetColor(Color start, Color end) {
		startColor = start;
		endColor = end;
		changed = true;
	}

	void LateUpdate() {
		if (!changed && uvScale == previousUvScale) {
			return;
		}
		int count = positions.Length;
		mesh.Clear();
		if (count >= 2) {
			Vector3[] vertices = new Vector3[count * 2];
			Vector2[] uvs = new Vector2[count * 2];
			Color[] colors = new Color[count * 2];
			int[] triangles = new int[(count - 1) * 6];
			for (int i = 0; i < count; i++) {
				// The side direction is square to the line through the neighbouring points, in
				// the x-y plane.
				Vector3 along = positions[i < count - 1 ? i + 1 : i] - positions[i > 0 ? i - 1 : i];
				Vector3 side = new Vector3(-along.y, along.x, 0).normalized * (widths[i] / 2);
				float t = i / (float)(count - 1);
				vertices[i * 2] = positions[i] + side;
				vertices[i * 2 + 1] = positions[i] - side;
				uvs[i * 2] = new Vector2(t * uvScale.x, uvScale.y);
				uvs[i * 2 + 1] = new Vector2(t * uvScale.x, 0);
				colors[i * 2] = colors[i * 2 + 1] = Color.Lerp(startColor, endColor, t);
				if (i < count - 1) {
					int v = i * 2;
					int k = i * 6;
					triangles[k] = v;
					triangles[k + 1] = v + 2;
					triangles[k + 2] = v + 1;
					triangles[k + 3] = v + 1;
					triangles[k + 4] = v + 2;
					triangles[k + 5] = v + 3;
				}
			}
			mesh.vertices = vertices;
			mesh.uv = uvs;
			mesh.colors = colors;
			mesh.triangles = triangles;
			mesh.RecalculateBounds();
		}
		previousUvScale = uvScale;
		changed = false;
	}
}
