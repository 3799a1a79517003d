/*
 * Caches its own GameObject, Transform and UILabel in Awake so other code can use them directly;
 * type tags the message as Chain or Single.
 */
using UnityEngine;

public class ScoreMessage : MonoBehaviour
{
	public enum Type
	{
		Chain,
		Single
	}

	public Type type;
	
	[System.NonSerialized]
	public UILabel label;
	
	[System.NonSerialized]
	public Transform thisTrans;
	
	[System.NonSerialized]
	public GameObject thisObj;
	
	// Use this for initialization
	void Awake()
	{
		thisObj = gameObject;
		thisTrans = transform;
		
		label = gameObject.GetComponent<UILabel>();
	}
}
