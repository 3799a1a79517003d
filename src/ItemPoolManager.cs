/*
 * Keeps pools of reusable instances for item prefabs and hands them out when items spawn. Start
 * builds pools for every terrain item and for every replacement item in zone modifications, and
 * prefabs shared between items share one pool. Spawning reuses an inactive instance or
 * instantiates a new one, and records it in visibleItems. RemoveItemsBehindPoint deactivates
 * recorded objects whose estimated right edge lies left of a given x, which makes them available
 * to the next spawn. Spread spawning goes through a coroutine gated by the lockout counter.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ItemPoolManager : Singleton<ItemPoolManager> {

	[System.Serializable]
	public class ItemPool {
		public string name;
		public GameObject prefab;
		public int poolSize;
		public GameObject parent;
		public List<GameObject> instances = new List<GameObject>();
	}

	public List<ItemPool> itemPools = new List<ItemPool>();
	public bool disableAutoItemRemoval;
	
	/// <summary>
	/// Counts spread spawns in progress; SpawnWithSpread waits while it exceeds 1, so no more than
	/// two hold it at once, each for one frame.
	/// </summary>
	int lockout = 0;

	public int defaultPoolSize = 5;

	void Start () {

		// Create a pool for each item in the config
		// file.
		for (int i = 0 ; i < ItemManager.Instance.terrainItems.Length ; i++) {
			CreateItemPool(ItemManager.Instance.terrainItems[i]);
		}

		// Replace-mode modifications bring in a different item, so its prefabs need pools too;
		// prefabs already pooled are reused through GetExistingPool.
		for (int i = 0; i < ItemZoneManager.Instance.itemZones.Length; i++) {
			for (int j = 0; j < ItemZoneManager.Instance.itemZones[i].modifications.Length; j++) {
				if (ItemZoneManager.Instance.itemZones[i].modifications[j].mode == ItemZone.ItemModifier.Mode.Replace) {
					CreateItemPool(ItemZoneManager.Instance.itemZones[i].modifications[j].newItem);
				}
			}
		}
		
		// Force garbage collection
		System.GC.Collect();
	}

	// Item
	void CreateItemPool (Item item) {

		// Create an itemPool container for each item
		item.pools = new ItemPool[item.prefabs.Length];

		// Create an itemPool for each prefab in the item
		for (int i = 0 ; i < item.prefabs.Length ; i++) {
			
			// See if there's already a pool for this prefab
			ItemPool pool = GetExistingPool(item.prefabs[i].prefab);

			// Create one if not
			if (pool == null) {
				pool = CreatePrefabPool(item.prefabs[i].prefab);
			}

			// item.pools[i] lines up with item.prefabs[i], so one prefab index selects both.
			item.pools[i] = pool;
		}
	}

	// Prefab Pool
	ItemPool CreatePrefabPool (GameObject prefab) {

		// Create the itemPool
		ItemPool pool = new ItemPool();	
		pool.prefab = prefab;
		pool.name = prefab.name;
		// An empty parent object under this manager groups the pool's instances.
		pool.parent = new GameObject(prefab.name + "_pool");
		pool.parent.transform.parent = transform;

		// Initialize a specific amount of items in the pool immediately
		ItemPrefab itemPrefabRef = prefab.GetComponent<ItemPrefab>();
		// A prefab's ItemPrefab component overrides defaultPoolSize; with initPoolSize 0 nothing
		// is pre-created and the first spawn instantiates.
		int initAmount = (itemPrefabRef != null) ? itemPrefabRef.initPoolSize : defaultPoolSize;

		for (int j = 0 ; j < initAmount ; j++) {
			// Pre-created instances start inactive so Spawn treats them as free to reuse.
			InstantiateObject(pool, false, Vector3.zero, Quaternion.identity);
		}

		// Add to list
		itemPools.Add(pool);

		// Return the reference
		return pool;
	}

	// Search existing pool
	ItemPool GetExistingPool (GameObject searchPrefab) {
		ItemPool existingPool = null;

		for (int i = 0 ; i < itemPools.Count ; i++) {
			
			// Matches by prefab reference; null is returned when nothing matches, and callers then
			// create a pool.
			if (itemPools[i].prefab == searchPrefab) {
				existingPool = itemPools[i];
			}
		}

		return existingPool;
	}

	// Simply spawns an Item with the default prefab its pool was created with
	public GameObject SpawnItem (int itemIndex, Vector3 position) {
		// Uses the item's first prefab with identity rotation and no spread.
		return SpawnItem(ItemManager.Instance.terrainItems[itemIndex].prefabs[0].prefab, position, Quaternion.identity);
	}

	public GameObject SpawnItem (int itemIndex, int prefabIndex, Vector3 position, Quaternion angle, bool spread = false, bool ignoreRotation = false, bool addToVisibleList = true) {
		return SpawnItem(ItemManager.Instance.terrainItems[itemIndex].prefabs[prefabIndex].prefab, position, angle, spread, ignoreRotation, addToVisibleList);
	}

	public GameObject SpawnItem (GameObject prefabToSpawn, Vector3 position, Quaternion angle, bool spread = false, bool ignoreRotation = false, bool addToVisibleList = true) {
		if (spread) {
			StartCoroutine(SpawnWithSpread(prefabToSpawn, position, angle, ignoreRotation, addToVisibleList));
			// The object only exists after the coroutine runs, so nothing can be returned here.
			return null;
		} else {
			return Spawn(prefabToSpawn, position, angle, ignoreRotation, addToVisibleList);
		}
	}

	IEnumerator SpawnWithSpread (GameObject prefabToSpawn, Vector3 position, Quaternion angle, bool ignoreRotation = false, bool addToVisibleList = true) {
		
		while (lockout > 1) {
			yield return null;
		}

		lockout++;
		Spawn(prefabToSpawn, position, angle, ignoreRotation, addToVisibleList);
		yield return null;
		lockout--;
	}
	
	GameObject Spawn (GameObject prefabToSpawn, Vector3 position, Quaternion angle, bool ignoreRotation = false, bool addToVisibleList = true) {

			GameObject retGameObj = null;
			ItemPool pool = GetExistingPool(prefabToSpawn);

			if (pool == null) {
				pool = CreatePrefabPool(prefabToSpawn);
			}

			bool addThisItem = false;

			// Itterate over all the live objects, enabling any that were
			// deactivated earlier.
			int count = pool.instances.Count;
			for (int i = 0 ; i < count ; i++) {
				// The addThisItem check lets only the first inactive instance be reused, although
				// the loop still runs to the end. With ignoreRotation a reused instance keeps
				// whatever rotation it had.
				if (pool.instances[i].gameObject.activeSelf == false && addThisItem == false) {
					
					addThisItem = true;
					
					GameObject instance = pool.instances[i].gameObject;

					instance.transform.position = position;
					instance.SetActive(true);
					
					if (!ignoreRotation) {
						instance.transform.rotation = angle;
					}

					if (addToVisibleList) {
						AddToVisibleItems(instance);
					}
					
					retGameObj = instance;
				}
			}
			
			// If it was not found, this means we have none left to recycle. Create a new one.
			if (!addThisItem) {
				// No inactive instance was free, so the pool grows by one.
				retGameObj = InstantiateObject(pool, true, position, angle, ignoreRotation, addToVisibleList);
			}

			return retGameObj;

	}

	GameObject InstantiateObject (ItemPool pool, bool makeActive, Vector3 position, Quaternion angle, bool ignoreRotation = false, bool addToVisibleList = true) {

		// With ignoreRotation a new instance takes the manager's own rotation instead of angle.
		Quaternion instanceAngle = (ignoreRotation) ? transform.rotation : angle;

		GameObject instance = Instantiate(pool.prefab, position, instanceAngle) as GameObject;
		instance.transform.parent = pool.parent.transform;
		// The suffix is poolSize before the increment, so instances are numbered 0, 1, 2 in
		// creation order.
		instance.name = pool.prefab.name + "_" + pool.poolSize;
		pool.instances.Add(instance);
		
		pool.poolSize++;

		if (makeActive) {
			instance.SetActive(true);
			
			if (addToVisibleList) {
				AddToVisibleItems(instance);
			}

		} else {
			instance.SetActive(false);
		}

		return instance;
	}


	public void RemoveItemsBehindPoint (float point) {

		// Removal runs only in Gameplay or GameOver and only when auto removal is enabled.
		if (disableAutoItemRemoval || (GameStateManager.Instance.currentGameState != GameState.Gameplay && GameStateManager.Instance.currentGameState != GameState.GameOver)) {
			return;
		}

		int count = visibleItems.Count;
		// Iterating backwards keeps RemoveAt from skipping the next entry.
		for (int i = count-1 ; i >= 0 ; i--) {
			
			// Entries already destroyed or deactivated elsewhere are just dropped from the list.
			if (visibleItems[i] == null || !visibleItems[i].activeSelf) {
				visibleItems.RemoveAt(i);

			} else {

				GameObject obj = visibleItems[i];
				Transform trans = obj.transform;
				MeshRenderer meshRenderer = obj.GetComponent<MeshRenderer>();

				float objectRightExtent;
				
				if (meshRenderer != null && meshRenderer.enabled) {

					objectRightExtent = meshRenderer.bounds.max.x;

				} else if (obj.GetComponent<UIPanel>() != null) {

					Bounds bounds = NGUIMath.CalculateRelativeWidgetBounds(trans);

					objectRightExtent = trans.position.x + bounds.size.x * trans.localScale.x;

				} else {
					// Without a usable renderer or panel the edge is position plus half the x
					// scale: position 10, scale 4 gives 12, so a point of 12.5 removes it.
					objectRightExtent = trans.position.x + trans.localScale.x / 2.0f;
				}

				// This is just an estimate since not all items hold a mesh renderer.
				if (objectRightExtent < point) {
					// Deactivated objects become the inactive instances that Spawn reuses.
					obj.SetActive(false);
					visibleItems.RemoveAt(i);
				}
			}
		}
	}

	/// <summary>
	/// Holds only objects spawned with addToVisibleList, not every pooled instance.
	/// </summary>
	List<GameObject> visibleItems = new List<GameObject>();

	public void AddToVisibleItems (GameObject obj) {
		visibleItems.Add(obj);
	}
}
