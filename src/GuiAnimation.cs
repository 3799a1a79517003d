/*
 * Drives an inspector-editable UI animation by feeding one progress value from 0 to 1 to every
 * entry in animationComponents. Play runs the event delegates and queues the optional sound after
 * delay plus soundDelay. It then registers obj as a running transition, snaps the components to 0,
 * and tweens the value to 1 over animationDuration. On completion it either starts nextInChain or
 * unregisters obj. UpdateIfChanged lets an edited currentAnimationValue be pushed to the
 * components by hand.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class GuiAnimation {

	// Details
	public string 						name;
	[Button(typeof(GuiAnimation), "Play")]
	public bool							play;
	[Range(0, 1)]
	public float						currentAnimationValue;
	[HideInInspector]
	public float						previousAnimationValue;
	public GameObject					obj;
	public float						animationDuration;
	public float						delay;

	// Events
	public bool							preventsGameStateChange;
	
	// Components
	public GuiAnimationComponent[]		animationComponents;
	
	// Chaining
	[HideInInspector]
	public GuiAnimation					nextInChain;
	
	// Sounds
	public EventDelegate				eventDelegates;
	public string						sound;
	public float						soundDelay = 0;
	 

	public void Play() {
		eventDelegates.Execute();
		
		// sounds
		if (!string.IsNullOrEmpty(sound)) {
			AudioManager.Instance.PlaySound(sound, 1.0f, null, delay + soundDelay);
		}
		
		RegisterAnimation(true);
		// Snapping to 0 here puts the components in their start state while the tween's delay is
		// still running.
		UpdateComponents(0.0f);
		
		LTDescr ltDescr;
		ltDescr = LeanTween.value(obj, UpdateComponents, 0.0f, 1.0f, animationDuration)
				  .setDelay(delay)
				  .setEase(LeanTweenType.linear)
				  .setUseEstimatedTime(true);
		
		if (nextInChain != null){
			// A chained animation does not unregister obj itself; the unregister only happens on
			// the completion of the last animation in the chain.
			ltDescr.setOnComplete(nextInChain.Play);
		} else {
			// The boxed false reaches RegisterAnimation through LeanTween's completion parameter,
			// which removes obj from the transitions list.
			ltDescr.setOnComplete(RegisterAnimation).setOnCompleteParam(false);
		}
	}
		
	public void UpdateIfChanged() {
		// UpdateComponents writes both fields, so a second call with an unchanged value does
		// nothing.
		if (currentAnimationValue != previousAnimationValue) {
			UpdateComponents(currentAnimationValue);
		}
	}
	
	public virtual void UpdateComponents(float value) {
		currentAnimationValue = value;
		previousAnimationValue = value;
		
		for (int i = 0; i < animationComponents.Length; i++) {
			animationComponents[i].Update(value);
		}
	}
	
	/// <summary>
	/// The parameter is an object so this method can serve as a LeanTween completion callback, and
	/// it must hold a boxed bool. The Contains check keeps obj in the list once, so a single Remove
	/// clears it.
	/// </summary>
	public void RegisterAnimation(object register) {
		if (preventsGameStateChange) {
			if ((bool)register == true) {
				if (!GUIManager.Instance.currentTransitions.Contains(obj)) {
					GUIManager.Instance.currentTransitions.Add(obj);
				}
			} else {
				GUIManager.Instance.currentTransitions.Remove(obj);
			}
		}
	}
}
