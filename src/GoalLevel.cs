/*
 * Converts a set of goals to and from XML, one goal element per goal; reading rebuilds the array
 * from every goal element found.
 */
using UnityEngine;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Collections.Generic;

[System.Serializable]
public class GoalLevel : IXmlSerializable
{
	public Goal[] goals = new Goal[3];

	public GoalLevel ()
	{
	}

	#region IXmlSerializable implementation
	public void WriteXml (System.Xml.XmlWriter writer)
	{
		for (int i = 0; i < goals.Length; i++) {
			writer.WriteStartElement ("goal");
			goals [i].WriteXml (writer);
			writer.WriteEndElement ();
		}
	}
	public void ReadXml (System.Xml.XmlReader reader)

	{
		List<Goal> list = new List<Goal> ();
		while (reader.ReadToFollowing("goal")){
			Goal goal = new Goal();
			goal.ReadXml(reader.ReadSubtree());
			list.Add(goal);
		}
		// The array's length becomes the number of goals read, not the initial three.
		goals = list.ToArray();
	}
	public  XmlSchema GetSchema ()

	{
		return null;
	}
	#endregion
}
