using UnityEngine;

/// <summary>
/// A ring that grows from sizeStart to sizeEnd while its opacity goes from opacityStart to
/// opacityEnd over time seconds. Play shows it and Stop hides it; it hides itself at the end
/// unless it loops.
/// </summary>
public class Pulse : MonoBehaviour {

	public float sizeStart = 0;
	public float sizeEnd = 10;
	public float opacityStart = 1;
	public float opacityEnd = 0;
	public float time = 0.3f;
	public bool loop;

	float progress;
	SpriteInstance sprite;

	public void ChangeAndPlay(float sizeStart, float sizeEnd, float opacityStart, float opacityEnd, float speed) {
		this.sizeStart = sizeStart;
		this.sizeEnd = sizeEnd;
		this.opacityStart = opacityStart;
		this.opacityEnd = opacityEnd;
		time = speed;
		Play();
	}

	public void Play() {
		progress = 0;
		gameObject.SetActive(true);
		Apply();
	}

	public void Stop() {
		gameObject.SetActive(false);
	}

	void Update() {
		progress += (time > 0) ? Time.deltaTime / time : 1;
		if (progress >= 1) {
			if (!loop) {
				progress = 1;
				Apply();
				Stop();
				return;
			}
			progress -= Mathf.Floor(progress);
		}
		Apply();
	}

	// Size scales the object; opacity goes to its sprite, when it has one.
	void Apply() {
		float size = Mathf.Lerp(sizeStart, sizeEnd, progress);
		transform.localScale = new Vector3(size, size, size);

		if (sprite == null) {
			sprite = GetComponent<SpriteInstance>();
		}
		if (sprite != null) {
			Color color = sprite.colorTint;
			color.a = Mathf.Lerp(opacityStart, opacityEnd, progress);
			sprite.SetColor(color);
		}
	}
}
