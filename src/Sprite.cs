using UnityEngine;

/// <summary>
/// One quad in a SpriteController's batched mesh: its corners in the client's space, their world
/// positions after the last transform, its UV rectangle and its colour. The corners run top left,
/// top right, bottom right, bottom left, as in SpriteInstance's editor preview.
/// </summary>
public class Sprite {

	SpriteController controller;
	internal Transform clientTrans;
	internal bool billboarded;
	internal bool hidden;
	// Laid on the ground as a shadow by SpriteController's skewing Transform.
	internal bool flat;
	internal float bleedCrop;
	internal Color color = Color.white;
	internal Vector3[] localVertices = new Vector3[4];
	internal Vector3[] vertices = new Vector3[4];

	public Vector3 offset;

	private Vector2 mLowerLeftUV;
	private Vector2 mUvDimensions;

	internal Sprite(SpriteController controller, GameObject client) {
		this.controller = controller;
		clientTrans = client.transform;
	}

	public Vector2 lowerLeftUV {
		get { return mLowerLeftUV; }
		set { mLowerLeftUV = value; controller.MarkChanged(); }
	}

	// A negative width mirrors the sprite.
	public Vector2 uvDimensions {
		get { return mUvDimensions; }
		set { mUvDimensions = value; controller.MarkChanged(); }
	}

	public void SetColor(Color newColor) {
		color = newColor;
		controller.MarkChanged();
	}

	public void SetSizeXY(float width, float height) {
		SetCorners(new Vector3(-width, height, 0), new Vector3(width, height, 0), new Vector3(width, -height, 0), new Vector3(-width, -height, 0));
	}

	public void SetSizeXZ(float width, float height) {
		SetCorners(new Vector3(-width, 0, height), new Vector3(width, 0, height), new Vector3(width, 0, -height), new Vector3(-width, 0, -height));
	}

	public void SetSizeYZ(float width, float height) {
		SetCorners(new Vector3(0, height, -width), new Vector3(0, height, width), new Vector3(0, -height, width), new Vector3(0, -height, -width));
	}

	// Corners are given at twice their size, halved here around the offset, then placed again.
	private void SetCorners(Vector3 a, Vector3 b, Vector3 c, Vector3 d) {
		localVertices[0] = a / 2 + offset;
		localVertices[1] = b / 2 + offset;
		localVertices[2] = c / 2 + offset;
		localVertices[3] = d / 2 + offset;
		if (billboarded) {
			controller.TransformBillboarded(this);
		} else {
			controller.Transform(this);
		}
	}

	/// <summary>
	/// The UV of each corner, pulled in by bleedCrop on every side so neighbouring cells of the
	/// sheet do not bleed in; the crop follows the sign of the dimensions, so mirrored sprites crop
	/// inward too.
	/// </summary>
	internal Vector2 GetUV(int corner) {
		float cropX = mUvDimensions.x < 0 ? -bleedCrop : bleedCrop;
		float cropY = mUvDimensions.y < 0 ? -bleedCrop : bleedCrop;
		float left = mLowerLeftUV.x + cropX;
		float right = mLowerLeftUV.x + mUvDimensions.x - cropX;
		float bottom = mLowerLeftUV.y + cropY;
		float top = mLowerLeftUV.y + mUvDimensions.y - cropY;
		switch (corner) {
			case 0: return new Vector2(left, top);
			case 1: return new Vector2(right, top);
			case 2: return new Vector2(right, bottom);
			default: return new Vector2(left, bottom);
		}
	}
}
