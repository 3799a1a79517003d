/*
 * Describes one weather type for the inspector and XML. It holds building light and flare colours
 * with start and end times, lightning and rainbow flags, and light schemes. Strength, the grid,
 * the sounds and the blended scheme are left out of the XML.
 */
using UnityEngine;
using System.Xml.Serialization;

[System.Serializable]
[XmlRoot("WeatherSystem")]
public class WeatherSystem
{
	public string name;

	[XmlIgnore]
	[Range(0f, 1f)]
	public float strength;

	public Color buildingLightColor;
	public Color buildingFlareColor;

	[Time]
	public float buildingLightStartTime;
	[Time]
	public float buildingLightEndTime;

	public bool hasLightningStorm;
	public float lightningStormMinStrength;

	public bool hasRainbow;

	[XmlIgnore]
	public WeatherGrid weatherGrid;

	[XmlIgnore]
	public LoopingSound ambientSounds;

	public bool weightByTime;

	[HideInInspector]
	[XmlIgnore]
	public LightScheme blendedScheme = new LightScheme();

	[Array(ArrayOption.DefaultDrawer)]
	public LightScheme[] lightSchemes;
}
