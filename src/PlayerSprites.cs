/*
 * Animates the player's sprite parts. The head and leg transforms ease toward the player's
 * rotation. After movement, each SpriteInstance is refreshed in LateUpdate, or hidden if its
 * object is inactive. LogTerrain copies the terrain data into every sprite. An inspector button
 * moves the sprites to front one per frame.
 */
using UnityEngine;
using System.Collections;

public class PlayerSprites : MonoBehaviour
{
	public SpriteInstance[] sprites;
	public Transform headTrans;
	public Transform legTrans;
	public Transform playerTrans;
	public float headRotateSpeed = 4;
	public float maxHeadRotationDiff = 40;
	public float legRotateSpeed = 4;

	private GameObject legObj;
	private Quaternion headRotation;
	private Quaternion legRotation;


	[Button(typeof(PlayerSprites), "SetSpriteOrder")] public bool setSpriteOrder;

	private void Awake()
	{
		legObj = legTrans.gameObject;
		for (int i = 0; i < sprites.Length; i++)
		{
			sprites[i].Init();
		}
	}

	private void OnDisable()
	{
		for (int i = 0; i < sprites.Length; i++)
		{
			sprites[i].HideSprite();
		}
	}

	void Update()
	{
		if (Time.timeScale <= 0)
		{
			return;
		}
		// Slerping by deltaTime*headRotateSpeed makes the head lag behind the body's rotation.
		headRotation = Quaternion.Slerp(headRotation, playerTrans.rotation, Time.deltaTime * headRotateSpeed);

		headTrans.rotation = headRotation;
		
		// Leg rotation only advances while the leg is active, so on reactivation it resumes from
		// its old rotation.
		if (legObj.activeInHierarchy)
		{
			legRotation = Quaternion.Slerp(legRotation, playerTrans.rotation, Time.deltaTime * legRotateSpeed);
			legTrans.rotation = legRotation;
		}
	}
	
	void LateUpdate()
	{
		for (int i = 0; i < sprites.Length; i++)
		{
			if (sprites[i].thisObj.activeInHierarchy)
			{
				sprites[i].UpdateTransform();
			}
			else
			{
				sprites[i].HideSprite();
			}
		}
	}

	public void SetSpriteOrder()
	{
		StartCoroutine(SetSpriteOrderIE());
	}

	/// <summary>
	/// Yields one frame between MoveToFront calls.
	/// </summary>
	private IEnumerator SetSpriteOrderIE()
	{
		for (int i = 0; i < sprites.Length; i++)
		{
			sprites[i].MoveToFront();
			yield return null;
		}
	}

	public void LogTerrain(TerrainInfo terrainInfo)
	{
		for (int i = 0; i < sprites.Length; i++)
		{
			sprites[i].terrainPosition = terrainInfo.position;
			sprites[i].terrainNormalCross = terrainInfo.direction;
			sprites[i].terrainNormal = terrainInfo.normal;
		}
	}
}
