/*
 * Keeps the shared flicker count in step with this renderer's visibility.
 */
using UnityEngine;

public class FlareFlickerRegister : MonoBehaviour {

	void OnBecameVisible()
	{
		FlareFlicker.flickerCount++;
	}
	
	void OnBecameInvisible()
	{
		FlareFlicker.flickerCount--;
	}
}
