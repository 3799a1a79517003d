using UnityEngine;
using System.Reflection;

/// <summary>
/// A label showing a stat, counted up from 0 as a GUI animation raises scale from 0 to 1.
/// </summary>
public class StatValueLabel : MonoBehaviour {

	public StatValue stat;
	public UILabel label;
	// A localisation key or text; {0} is the number, e.g. "{0} m".
	public string format = "{0}";
	[Range(0, 1)]
	public float scale = 1;
	// Shows the current run's count of the stat (StatsManager.currentRun) instead of the profile's.
	public bool currentRun;

	public void UpdateLabels() {
		int value = currentRun ? RunValue() : stat.currentValue;
		int shown = (int)Mathf.Round(value * scale);
		label.text = string.Format(Localization.Get(format), shown.ToString("n0", LocalisationManager.currentCulture));
	}

	// 0 when the run does not count the stat
	int RunValue() {
		FieldInfo field = string.IsNullOrEmpty(stat.stat) ? null : typeof(StatsManager.RunStats).GetField(stat.stat);
		return field != null && field.FieldType == typeof(int) ? (int)field.GetValue(Singleton<StatsManager>.Instance.currentRun) : 0;
	}
}
