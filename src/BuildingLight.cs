/*
 * Adds its game object once to the lighting manager's building-light list on start or from the
 * inspector button, and switches it off if the lights are currently off.
 */
using UnityEngine;

public class BuildingLight : MonoBehaviour {

	[ButtonAttribute(typeof(BuildingLight), "RegisterLight")] public bool registerLight;

	void Start () 
	{
		RegisterLight();
	}
	
	public void RegisterLight()
	{
		bool alreadyRegistered = false;
		for (int i = 0, iMax = Singleton<LightingManager>.Instance.components.buildingLightObjects.Count; i < iMax; i++)
		{
			if (Singleton<LightingManager>.Instance.components.buildingLightObjects[i] == gameObject)
			{
				alreadyRegistered = true;
			}
		}
		// The scan above keeps a repeated button press from adding a duplicate.
		if (!alreadyRegistered)
		{
			Singleton<LightingManager>.Instance.components.buildingLightObjects.Add(gameObject);
		}
		if(!Singleton<LightingManager>.Instance.lightsOn)
		{
			gameObject.SetActive(false);
		}
	}
}
