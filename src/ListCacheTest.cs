/*
 * Each frame fills about a thousand zero vectors into either a reused list, cleared first, or a
 * new local list, so the allocation cost can be compared.
 */
using UnityEngine;
using System.Collections.Generic;

public class ListCacheTest : MonoBehaviour {
	
	public bool useCache;
	
	Vector3[] targetArray;

	List<Vector3> listCache = new List<Vector3>();
	void Update ()
	{
		if (useCache)
		{
			listCache.Clear();
			
			// The int overload excludes the upper bound, giving 900 to 1099 items.
			int rnd = Random.Range(900, 1100);
			
			for (int i = 0; i < rnd; i++)
			{
				listCache.Add(Vector3.zero);
			}
		}
		else
		{
			List<Vector3> listLocal = new List<Vector3>();
			
			int rnd = Random.Range(900, 1100);
			
			for (int i = 0; i < rnd; i++)
			{
				listLocal.Add(Vector3.zero);
			}
		}
	}
}
