/*
 * Writes the same 10000 vectors into either a fixed array or a list every frame, chosen by
 * useList, so the two can be compared.
 */
using UnityEngine;
using System.Collections.Generic;

public class ArrayTest : MonoBehaviour {

	public bool useList;
	
	Vector3[] array;
	List<Vector3> list;
	
	int listCount = 10000;
	
	void Start ()
	{
		array = new Vector3[listCount];
		list = new List<Vector3>();
		for (int i = 0; i < listCount; i++)
		{
			// Update assigns by index, so the list must already hold listCount entries; an empty
			// list would throw there.
			list.Add(Vector3.zero);
		}
	}

	// Update is called once per frame
	void Update ()
	{
		if(useList)
		{
			for (int i = 0; i < listCount; i++)
			{
				list[i] = new Vector3(i,i,i);
			}
		}
		else
		{
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = new Vector3(i,i,i);
			}
		}
	}
}
