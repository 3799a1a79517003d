using UnityEngine;

/// <summary>
/// Colours this object's mesh through its vertex colours: all at once with color (times alpha),
/// or one by one by writing vertexColors and calling UpdateVertexColors.
/// </summary>
public class VertexColorGlobal : MonoBehaviour {

	public Color[] vertexColors = new Color[0];

	private Mesh mesh;
	private Color mColor = Color.white;
	private float mAlpha = 1;

	void Awake() {
		if (mesh == null) {
			Init();
		}
	}

	// One entry per vertex of the mesh, taken from the colours it already has (white if none).
	public void Init() {
		mesh = GetComponent<MeshFilter>().mesh;
		int count = mesh.vertices.Length;
		Color[] meshColors = mesh.colors;
		vertexColors = new Color[count];
		for (int i = 0; i < count; i++) {
			vertexColors[i] = meshColors != null && meshColors.Length == count ? meshColors[i] : Color.white;
		}
	}

	public void UpdateVertexColors() {
		if (mesh == null) {
			Init();
		}
		mesh.colors = vertexColors;
	}

	public Color color {
		get { return mColor; }
		set {
			mColor = value;
			ApplyColor();
		}
	}

	// Scales the alpha of color, e.g. a flickering flare.
	public float alpha {
		get { return mAlpha; }
		set {
			mAlpha = value;
			ApplyColor();
		}
	}

	private void ApplyColor() {
		if (mesh == null) {
			Init();
		}
		Color c = mColor;
		c.a *= mAlpha;
		for (int i = 0; i < vertexColors.Length; i++) {
			vertexColors[i] = c;
		}
		mesh.colors = vertexColors;
	}
}
