/*
 * Rescales the title camera's field of view through the camera singleton whenever the aspect ratio
 * changes, in edit mode as well.
 */
using UnityEngine;

[ExecuteInEditMode]
public class UpdateTitleFov : MonoBehaviour {
	float prevRatio;

	void Start () 
	{
		UpdateFOV(camera.aspect);
	}
	
	void OnPreCull()
	{
		if (camera.aspect != prevRatio)
		{
			// prevRatio starts at 0, so the first culled frame runs this again with 0 as the
			// previous ratio.
			UpdateFOV(prevRatio);
			prevRatio = camera.aspect;
		}
	}
	
	void UpdateFOV(float previousRatio)
	{
		float oldDesignFov = Singleton<CameraScript>.Instance.CalculateInverseFOV(camera.fieldOfView, previousRatio);
		Singleton<CameraScript>.Instance.ScaleFOV();
		camera.fieldOfView = Singleton<CameraScript>.Instance.CalculateFOV(Singleton<CameraScript>.Instance.titleScreenFOV);
	}
}
