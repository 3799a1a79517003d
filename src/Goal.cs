using UnityEngine;
using System.Reflection;
using System.Xml;
using SerializableClasses;

/// <summary>
/// One goal: reach target in a stat named as in StatProfile. A total goal counts what the stat
/// gains from the goal's start; a one-run goal (oneRun) needs target within a single run, read
/// from the run's counters. text is a localisation key or plain text with {0} for the target.
/// </summary>
[System.Serializable]
public class Goal {
	public string text;
	public string stat;
	public int target;
	public bool oneRun;

	public int progressValue;
	public bool complete;
	public bool addedToLevel;

	// The stat's value at the last look, for a total goal
	int lastValue;
	bool hasLastValue;
	// The run that had already ended when the goal started, which a one-run goal must not count
	StatsManager.RunStats startRun;

	public void ResetGoal() {
		progressValue = 0;
		complete = false;
		addedToLevel = false;
		hasLastValue = false;
		StatsManager stats = Singleton<StatsManager>.Instance;
		startRun = stats.runActive ? null : stats.currentRun;
	}

	public void UpdateGoal() {
		if (complete) {
			return;
		}
		StatsManager stats = Singleton<StatsManager>.Instance;
		if (oneRun) {
			if (stats.currentRun == startRun) {
				return;
			}
			FieldInfo runField = typeof(StatsManager.RunStats).GetField(stat);
			progressValue = Mathf.Max(progressValue, (int)runField.GetValue(stats.currentRun));
		} else {
			int value = (int)typeof(StatProfile).GetField("_" + stat).GetValue(stats.statsProfile);
			// A drop (a new profile, coins spent) is not progress
			if (hasLastValue && value > lastValue) {
				progressValue += value - lastValue;
			}
			lastValue = value;
			hasLastValue = true;
		}
		complete = progressValue >= target;
	}

	public override string ToString() {
		return string.Format(Localization.Get(text), target);
	}

	public void WriteXml(XmlWriter writer) {
		writer.WriteAttributeString("text", text);
		writer.WriteAttributeString("stat", stat);
		writer.WriteAttributeString("target", target.ToString());
		writer.WriteAttributeString("oneRun", oneRun ? "true" : "false");
	}

	// reader holds this goal's element only
	public void ReadXml(XmlReader reader) {
		reader.MoveToContent();
		text = reader.GetAttribute("text");
		stat = reader.GetAttribute("stat");
		target = XmlConvert.ToInt32(reader.GetAttribute("target"));
		oneRun = reader.GetAttribute("oneRun") == "true";
		// Closing the subtree moves the outer reader past this goal
		reader.Close();
	}
}
