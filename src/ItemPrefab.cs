/*
 * Component whose initPoolSize sets how many inactive instances a new pool pre-creates.
 */
using UnityEngine;

public class ItemPrefab : MonoBehaviour {
	
	public int initPoolSize;
}
