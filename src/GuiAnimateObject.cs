using UnityEngine;

/// <summary>
/// Holds an object's named GUI animations (e.g. "Complete", "New High Score") and plays them.
/// </summary>
public class GuiAnimateObject : MonoBehaviour {

	public GuiAnimation[] animations;

	// The first animation with that name, or null when none matches.
	public GuiAnimation GetAnimation(string name) {
		for (int i = 0; i < animations.Length; i++) {
			if (animations[i].name == name) {
				return animations[i];
			}
		}
		return null;
	}

	public void PlayAnimation(string name) {
		GuiAnimation animation = GetAnimation(name);
		if (animation != null) {
			animation.Play();
		}
	}
}
