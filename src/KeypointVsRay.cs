/*
 * Repeats a terrain height lookup a thousand times per frame, either through the terrain manager
 * or by a downward 2D raycast, so the cost of the two can be compared.
 */
using UnityEngine;

public class KeypointVsRay : MonoBehaviour {
	public enum Mode
	{
		Keypoint,
		Ray
	}
	public Mode mode;
	
	[ReadOnly]
	public float terrainHeight;

	Transform thisTrans;
	public LayerMask raycastLayerMask;
	
	
	void Start () 
	{
		thisTrans = transform;
	}
	
	void Update () 
	{
		for (int u = 0; u < 1000; u++)
		{
			if (mode == Mode.Keypoint)
			{
				terrainHeight = TerrainManager.GetTerrainHeight(thisTrans.position.x);

				terrainHeight = TerrainManager.GetTerrainHeight(thisTrans.position.x);
			}
			else if (mode == Mode.Ray)
			{
				// The ray starts 100 units above the object; a miss stores NaN.
				Vector3 rayPos = (thisTrans.position + Vector3.up * 100) ;

				RaycastHit2D hit = Physics2D.Raycast(rayPos, -Vector3.up, Mathf.Infinity, raycastLayerMask);
			
				if (hit.collider != null)
				{
					terrainHeight = hit.point.y;
				}
				else
				{
					terrainHeight = float.NaN;
				}
			}
		}
	}
}
