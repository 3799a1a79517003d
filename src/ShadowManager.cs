using UnityEngine;

/// <summary>
/// Shared shadow settings in a singleton: length, direction, material and a UV position.
/// </summary>
public class ShadowManager : Singleton<ShadowManager> {
	[Range(0f, 2f)]
	public float shadowLength;
	public Material shadowMaterial;

	[Range(-3f, 3f)]
	public float shadowDirection;

	public Vector2 UvPosition = new Vector2(0.375f,0.01f);

}
