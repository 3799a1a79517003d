/*
 * Plays a list of GuiAnimations back to back. PlaySequence links each one to the next through
 * nextInChain, so each completion starts the following animation. UpdateIfChanged maps
 * currentAnimationValue onto the summed delay-plus-duration timeline to set each child's progress.
 */
using UnityEngine;

[System.Serializable]
public class GuiAnimationSequence {
 
	// Details
	public string						name;
	[Button(typeof(GuiAnimationSequence), "PlaySequence")]
	public bool							play;
	[Range(0, 1)]
	public float						currentAnimationValue;
	float								previousAnimationValue;
	
	// Animations
	public GuiAnimation[]				animations;
	
	public float duration {
		get {
			float duration = 0;
			for (int i = 0; i < animations.Length; i++) {
				duration += animations[i].animationDuration + animations[i].delay;
			}
			return duration;
		}
	}
	
	public void UpdateIfChanged() {
		if (currentAnimationValue != previousAnimationValue) {
			// Example: two animations, each with delay 0.5 and duration 1, give a total of 3. A
			// value of 0.5 makes animTime 1.5. The first child gets (1.5 - 0.5) / 1 = 1, and the
			// second gets -0.5, which is clamped to 0.
			float animTime = currentAnimationValue * duration;
			
			for (int i = 0; i < animations.Length; i++) {
				animTime -= animations[i].delay;
				
				animations[i].currentAnimationValue = Mathf.Clamp(animTime / animations[i].animationDuration, 0.0f, 1.0f);
				animations[i].UpdateIfChanged();
				previousAnimationValue = currentAnimationValue;
				
				animTime -= animations[i].animationDuration;
			}
		}
	}

	public void PlaySequence() {
		for (int i = 0; i < animations.Length; i++) {
			// The last element's nextInChain is not touched, so it keeps any link it already had.
			if (i + 1 < animations.Length) {
				animations[i].nextInChain = animations[i + 1];
			}
		}
		
		if (animations.Length > 0) {
			animations[0].Play();
		}
	}
}
