using UnityEngine;
using System.Reflection;
using SerializableClasses;

/// <summary>
/// One tracked statistic, named as in StatProfile (for example "flagsRipped"). Add counts it in
/// this device's profile and, when the run counts it too, in the current run. With no stat chosen
/// it does nothing.
/// </summary>
[System.Serializable]
public struct StatValue {
	public string stat;

	public void Add(int amount) {
		if (string.IsNullOrEmpty(stat)) {
			return;
		}
		StatsManager stats = Singleton<StatsManager>.Instance;
		FieldInfo field = typeof(StatProfile).GetField("_" + stat);
		field.SetValue(stats.statsProfile, (int)field.GetValue(stats.statsProfile) + amount);
		FieldInfo runField = typeof(StatsManager.RunStats).GetField(stat);
		if (runField != null && runField.FieldType == typeof(int)) {
			runField.SetValue(stats.currentRun, (int)runField.GetValue(stats.currentRun) + amount);
		}
	}

	// The stat over this device and its linked profiles, as the pause menu shows it (0 when none)
	public int currentValue {
		get {
			PropertyInfo property = string.IsNullOrEmpty(stat) ? null : typeof(StatProfile).GetProperty(stat);
			return property == null ? 0 : (int)property.GetValue(Singleton<StatsManager>.Instance.statsProfile, null);
		}
	}
}
