/*
 * Extends GuiAnimation with screen effects driven by one value from 0 to 1. Show and Hide tween
 * that value with LeanTween, and UpdateComponents applies it to the base animation, the camera
 * blur, the camera zoom and offset, and deactivates the object at 0. The blurRequest setter finds
 * or creates this object's entry in the camera's blur list, sets its scale, and removes the entry
 * when the value is 0 or less.
 */
using UnityEngine;

[System.Serializable]
public class GuiScreenTransition : GuiAnimation
{	
	public bool useDefaultTransitionSpeed = true;
	public float duration
	{
		get
		{
			// Uses the GUIManager default unless turned off, then the animation's own duration.
			return useDefaultTransitionSpeed ? Singleton<GUIManager>.Instance.defaultTransitionSpeed : animationDuration;
		}
	}
	
	public bool autoDisable = true;
	
	public bool useCameraZoom;
	
	public bool useCustomCameraOffset = false;
	public Vector3 customOffset;
	
	public bool useBlur;
	
	public bool pausesGame;
	
	Blur.BlurRequest _blurRequest;
	/// <summary>
	/// Set by Show when the blur is already at full scale; UpdateComponents then holds this request
	/// at 1 instead of fading it.
	/// </summary>
	bool blurAlreadyActive;
	
	public float blurRequest
	{
		set
		{
			if (Singleton<CameraScript>.Instance != null)
			{
				// With no cached request, the first setter call adopts an existing list entry
				// whose obj matches.
				if (_blurRequest == null)
				{
					for (int i = 0; i < Singleton<CameraScript>.Instance.blur.blurRequests.Count; i++)
					{
						if (Singleton<CameraScript>.Instance.blur.blurRequests[i].obj == obj)
						{
							_blurRequest = Singleton<CameraScript>.Instance.blur.blurRequests[i];
						}
					}
				}
			
				if (value > 0)
				{
					Singleton<CameraScript>.Instance.blur.enabled = true;
					if (_blurRequest == null)
					{
						_blurRequest = new Blur.BlurRequest(obj);
						Singleton<CameraScript>.Instance.blur.blurRequests.Add(_blurRequest);
					}
					else if (!Singleton<CameraScript>.Instance.blur.blurRequests.Contains(_blurRequest))
					{
						_blurRequest.obj = obj;
						Singleton<CameraScript>.Instance.blur.blurRequests.Add(_blurRequest);
					}
					_blurRequest.scale = value;
				}
				else if (_blurRequest != null && Singleton<CameraScript>.Instance.blur.blurRequests.Contains(_blurRequest))
				{
					Singleton<CameraScript>.Instance.blur.blurRequests.Remove(_blurRequest);
					_blurRequest = null;
				}
			}
		}		
	}
	
	public void OnDisable()
	{
		blurRequest = 0;
	}
	
	public void Show(float thisDuration = -1)
	{
		// A hide still tweening would switch the object off when it ends.
		LeanTween.cancel(obj);
		obj.SetActive(true);

		// This is checked before any tween so the blur state from before this screen decides how
		// its blur behaves.
		blurAlreadyActive = Singleton<CameraScript>.Instance.blur.scale == 1;
		
		if (!string.IsNullOrEmpty(sound))
		{
			Singleton<AudioManager>.Instance.PlaySound(sound, 1, null, delay + soundDelay);
		}
		
		// Duration 0 applies the end state at once, and -1 selects duration.
		if (thisDuration == 0)
		{
			UpdateComponents(1);
		}
		else
		{
			// Starting just above 0 keeps UpdateComponents from deactivating the object that was
			// just activated.
			UpdateComponents(0.001f);
			RegisterAnimation(true);
			if (thisDuration == -1)
			{
				thisDuration = duration;
			}
			
			// Tweening from currentAnimationValue lets a show that interrupts a hide resume from
			// where it stopped. Estimated time keeps the tween moving while game time is stopped.
			LeanTween.value(obj, UpdateComponents, currentAnimationValue, 1, thisDuration).setEase(LeanTweenType.linear).setUseEstimatedTime(true).setOnComplete(RegisterAnimation).setOnCompleteParam(false);
		}		
	}	
	
	public void Hide(float thisDuration = -1)
	{
		LeanTween.cancel(obj);
		// Cleared so the blur fades out with this screen instead of being held at 1.
		blurAlreadyActive = false;
		
		if (thisDuration == 0)
		{
			UpdateComponents(0);
		}
		else
		{
			RegisterAnimation(true);
			if (thisDuration == -1)
			{
				thisDuration = duration;
			}			
			
			LeanTween.value(obj, UpdateComponents, currentAnimationValue, 0, thisDuration).setEase(LeanTweenType.linear).setUseEstimatedTime(true).setOnComplete(RegisterAnimation).setOnCompleteParam(false);
		}
	}
	
	public override void UpdateComponents(float value)
	{
		base.UpdateComponents(value);
		
		
		if (useBlur && !blurAlreadyActive)
		{
			blurRequest = value;
		}
		else if (useBlur)
		{
			blurRequest = 1;
		}
		
		if (useCameraZoom)
		{
			// custom offset tweening
			if (useCustomCameraOffset)
			{
				Singleton<CameraScript>.Instance.useCustomOffset = true;
				Singleton<CameraScript>.Instance.customOffset = customOffset;
			}
			else
			{
				Singleton<CameraScript>.Instance.useCustomOffset = false;
			}
		
			// camera zoom
			Singleton<CameraScript>.Instance.pauseScale = value;
		}
		
		// Only during play, so previewing in the editor never switches the object off.
		if (value == 0 && Application.isPlaying && autoDisable)
		{
			obj.SetActive(false);
		}
	}
}
