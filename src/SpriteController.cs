using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Batches every sprite of one sheet into a single mesh on this object, which sits at the origin
/// so that the sprites' world corners are its vertices. Sprites later in the list draw over
/// earlier ones. The mesh is rebuilt in LateUpdate when anything changed.
/// </summary>
public class SpriteController : MonoBehaviour {

	public Material material;

	private List<Sprite> sprites = new List<Sprite>();
	private Mesh mesh;
	private bool changed;

	public Sprite AddSprite(GameObject client, float width, float height, Vector2 lowerLeftUV, Vector2 uvDimensions, Vector3 offset, bool billboard, float bleedCrop) {
		Sprite sprite = new Sprite(this, client);
		sprite.billboarded = billboard;
		sprite.bleedCrop = bleedCrop;
		sprite.offset = offset;
		sprite.lowerLeftUV = lowerLeftUV;
		sprite.uvDimensions = uvDimensions;
		sprites.Add(sprite);
		sprite.SetSizeXY(width, height);
		return sprite;
	}

	// A copied SpriteInstance may carry no sprite of its own (Unity does not copy this plain
	// class), so show, hide and remove pass over a null one.
	public void RemoveSprite(Sprite sprite) {
		if (sprite == null) {
			return;
		}
		sprites.Remove(sprite);
		changed = true;
	}

	// A hidden sprite keeps its place in the order and its slot in the mesh, drawn as nothing.
	public void HideSprite(Sprite sprite) {
		if (sprite == null) {
			return;
		}
		sprite.hidden = true;
		changed = true;
	}

	public void ShowSprite(Sprite sprite) {
		if (sprite == null) {
			return;
		}
		sprite.hidden = false;
		// It may have moved while hidden; a shadow keeps its skew until its caster moves again.
		if (sprite.billboarded) {
			TransformBillboarded(sprite);
		} else if (!sprite.flat) {
			Transform(sprite);
		} else {
			changed = true;
		}
	}

	public void MoveToFront(Sprite sprite) {
		if (sprites.Remove(sprite)) {
			sprites.Add(sprite);
			changed = true;
		}
	}

	public void MoveToBack(Sprite sprite) {
		if (sprites.Remove(sprite)) {
			sprites.Insert(0, sprite);
			changed = true;
		}
	}

	// Puts front directly after behind, so it draws just over it.
	public void MoveInfrontOf(Sprite front, Sprite behind) {
		if (sprites.Contains(behind) && sprites.Remove(front)) {
			sprites.Insert(sprites.IndexOf(behind) + 1, front);
			changed = true;
		}
	}

	// Places the corners by the client's position, rotation and scale.
	public void Transform(Sprite sprite) {
		for (int i = 0; i < 4; i++) {
			sprite.vertices[i] = sprite.clientTrans.TransformPoint(sprite.localVertices[i]);
		}
		sprite.billboarded = false;
		sprite.flat = false;
		changed = true;
	}

	// Places the corners by the client's position and scale, turned to face the main camera.
	public void TransformBillboarded(Sprite sprite) {
		Vector3 position = sprite.clientTrans.position;
		Vector3 scale = sprite.clientTrans.localScale;
		Quaternion facing = Camera.main.transform.rotation;
		for (int i = 0; i < 4; i++) {
			Vector3 v = sprite.localVertices[i];
			sprite.vertices[i] = position + facing * new Vector3(v.x * scale.x, v.y * scale.y, v.z * scale.z);
		}
		sprite.billboarded = true;
		sprite.flat = false;
		changed = true;
	}

	/// <summary>
	/// Lays a sprite flat on the ground as a shadow. Each corner's height above the terrain point
	/// (along the normal) becomes a distance toward the camera (-z) of height x shadowLength, and a
	/// slide along the slope of height x shadowLength x shadowDirection; the corner then drops the
	/// way the terrain mesh curves and slopes down toward the camera, as WarpToTerrain warps depth.
	/// </summary>
	public void Transform(Sprite sprite, ref Vector3 terrainPos, ref Vector3 normal, ref Vector3 normalCross, ref float shadowLength, ref float shadowDirection, ref float curveDepth, ref float slopeAdjust) {
		for (int i = 0; i < 4; i++) {
			Vector3 corner = sprite.clientTrans.TransformPoint(sprite.localVertices[i]) - terrainPos;
			float height = Mathf.Max(Vector3.Dot(corner, normal), 0);
			float along = Vector3.Dot(corner, normalCross) + height * shadowLength * shadowDirection;
			float depth = height * shadowLength;
			Vector3 v = terrainPos + normalCross * along;
			v.z -= depth;
			// Past curveDepth the curve has made its whole drop and only the slope goes on.
			if (curveDepth > 0) {
				v.y -= Utilities.EaseCurve(HillShape.CircIn, 0, curveDepth, Mathf.Min(depth, curveDepth), curveDepth);
			}
			v.y -= depth * slopeAdjust;
			sprite.vertices[i] = v;
		}
		sprite.flat = true;
		changed = true;
	}

	internal void MarkChanged() {
		changed = true;
	}

	public void LateUpdate() {
		if (!changed) {
			return;
		}
		if (mesh == null) {
			MeshFilter filter = GetComponent<MeshFilter>();
			if (filter == null) {
				filter = gameObject.AddComponent<MeshFilter>();
			}
			MeshRenderer meshRenderer = GetComponent<MeshRenderer>();
			if (meshRenderer == null) {
				meshRenderer = gameObject.AddComponent<MeshRenderer>();
			}
			if (material != null) {
				meshRenderer.sharedMaterial = material;
			}
			mesh = new Mesh();
			filter.sharedMesh = mesh;
		}

		int count = sprites.Count;
		Vector3[] vertices = new Vector3[count * 4];
		Vector2[] uvs = new Vector2[count * 4];
		Color[] colors = new Color[count * 4];
		int[] triangles = new int[count * 6];
		for (int s = 0; s < count; s++) {
			Sprite sprite = sprites[s];
			int v = s * 4;
			for (int i = 0; i < 4; i++) {
				// Hidden sprites collapse to a point, which draws nothing.
				vertices[v + i] = sprite.hidden ? Vector3.zero : sprite.vertices[i];
				uvs[v + i] = sprite.GetUV(i);
				colors[v + i] = sprite.color;
			}
			int t = s * 6;
			triangles[t] = v;
			triangles[t + 1] = v + 1;
			triangles[t + 2] = v + 3;
			triangles[t + 3] = v + 1;
			triangles[t + 4] = v + 2;
			triangles[t + 5] = v + 3;
		}
		mesh.Clear();
		mesh.vertices = vertices;
		mesh.uv = uvs;
		mesh.colors = colors;
		mesh.triangles = triangles;
		mesh.RecalculateBounds();
		changed = false;
	}
}
