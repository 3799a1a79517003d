using UnityEngine;
using System.Reflection;
using SerializableClasses;

/// <summary>
/// One shop product, bought with coins. id names the profile value it sets (hasVariable when the
/// profile has it): a NonConsumable is owned when that value is 1; a LevelUp's value is its
/// level, up to max, and priceLevels[level] buys the next one.
/// </summary>
[System.Serializable]
public class Product {

	public enum Type {
		NonConsumable,
		LevelUp
	}

	public string id;
	public string name;             // a localisation key or plain text
	public string description;      // a localisation key
	public Type type;
	public int max = 1;
	public int price;
	public int[] priceLevels = new int[0];
	public GameObject prefab;
	[System.NonSerialized]
	public GameObject activeModule;

	PropertyInfo variable {
		get { return typeof(StatProfile).GetProperty(id); }
	}

	public bool hasVariable {
		get { return variable != null; }
	}

	// Read from and written to the profile
	public int value {
		get { return (int)variable.GetValue(Singleton<StatsManager>.Instance.statsProfile, null); }
		set { variable.SetValue(Singleton<StatsManager>.Instance.statsProfile, value, null); }
	}
}
