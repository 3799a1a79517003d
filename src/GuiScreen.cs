/*
 * Holds a screen's transition and its named animation sequences. PlayAnimationSequence plays the
 * first sequence with a matching name and ignores unknown names. Disabling the screen passes
 * OnDisable to the transition, which drops its blur.
 */
using UnityEngine;

[ExecuteInEditMode]
public class GuiScreen : MonoBehaviour
{	
	public GuiScreenTransition screenTransition;
	public GuiAnimationSequence[] animationSequences;

	public void OnEnable()
	{
		
	}
	
	void Update ()
	{	
		
	}
	
	void OnDisable()
	{
		screenTransition.OnDisable();
	}	
	
	public GuiAnimationSequence GetAnimationSequence(string name)
	{
		for (int i=0; i<animationSequences.Length; i++)
		{
			if (animationSequences[i].name == name)
			{
				return animationSequences[i];
			}
		}

		return null;
	}
	
	public void PlayAnimationSequence(string name)
	{
		GuiAnimationSequence sequence = GetAnimationSequence(name);
		if (sequence != null)
		{
			sequence.PlaySequence();
		}
	}
}
