/*
 * Describes a scoring event: its name and id, kind, localized message, score values and a pulse
 * flag.
 */
using UnityEngine;
using System.Xml.Serialization;
using System.Xml.Schema;

[System.Serializable]
public class ScoreEvent 
{
	public string name;
	public string id;
	public enum Type{
		Trick,Event,Silent
	}
	public ScoreEvent.Type type;
	[Localize]
	public string eventMessage;
	public int scoreValue;
	public int scoreIncrementValue;
	public bool pulse = true;
}
