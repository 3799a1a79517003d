using UnityEngine;

/// <summary>
/// Base of the game's managers. Instance finds the one live object of the type on first use (also
/// in edit mode and from other objects' Awake), and gives null when there is none.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour {
	private static T instance;

	public static T Instance {
		get {
			if (instance == null) instance = (T)FindObjectOfType(typeof(T));
			return instance;
		}
		protected set { instance = value; }
	}
}
