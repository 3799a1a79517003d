/*
 * A serializable set of lighting values for a time span: scene ambient and fog, sky gradient
 * colours, sun and moon flare colours, the star fade range, cloud colour and shadows. The fields
 * fall into a sky group and a scene group. Clone and Blend each act on one group, picked by isSky,
 * so sky and scene can be driven separately. AddLightningStrike brightens the values in place, and
 * AdjustSky is an inspector button that lifts the sky and fog colours by a fixed step.
 */
using UnityEngine;
using System;

[Serializable]
[System.Xml.Serialization.XmlRootAttribute("LightScheme")]
public class LightScheme {
	public string name;
	/// <summary>
	/// Neither Clone nor Blend touches these times, the name or the sky shift range.
	/// </summary>
	[TimeAttribute]
	public float startTime;
	[TimeAttribute]
	public float endTime;
	//Scene
	[ColorAdjustAttribute]
	public Color ambientColour;	
	[ColorAdjustAttribute]
	public Color fogColour;
	public float fogDensity;

	//Sky
	[ColorAdjustAttribute]
	public Color skyColor1;
	[ColorAdjustAttribute]
	public Color skyColor2;
	[ColorAdjustAttribute]
	public Color skyColor3;
	
	//Lens Flare
	[ColorAdjustAttribute]
	public Color sunLightColor;
	[ColorAdjustAttribute]
	public Color sunFlareColour;
	[ColorAdjustAttribute]
	public Color sunShapeColour;
	[ColorAdjustAttribute]
	public Color sunGlowColour;
	[Range(0f, 1f)]
	public float rainbowStrength;
	[ColorAdjustAttribute]
	public Color moonFlareColour;
	[ColorAdjustAttribute]
	public Color moonShapeColour;
	
	//StarStrip
	public float starFadeStart;
	public float starFadeEnd;
	
	//Clouds
	[ColorAdjustAttribute]
	public Color cloudColor;
	
	//Shadows
	public float shadowLength;
	public float shadowDirection;
	
	public float skyShiftStart;
	public float skyShiftEnd;
	
	[ButtonAttribute(typeof(LightScheme), "AdjustSky")]public bool adjustSky;
	public float adjustAmount = 0.01f;
	
	/// <summary>
	/// Copies one group of values into target and leaves target's other group, name and times as
	/// they are.
	/// </summary>
	public void Clone(LightScheme target, bool isSky = false)	
	{
		if (isSky)
		{
			target.skyColor1 = skyColor1;
			target.skyColor2 = skyColor2;
			target.skyColor3 = skyColor3;
			target.sunShapeColour = sunShapeColour;
			target.sunGlowColour = sunGlowColour;
			target.moonShapeColour = moonShapeColour;
			target.starFadeStart = starFadeStart;
			target.starFadeEnd = starFadeEnd;
		}
		else
		{
			target.ambientColour = ambientColour;
			target.fogColour = fogColour;
			target.fogDensity = fogDensity;
			
			target.sunLightColor = sunLightColor;
			target.rainbowStrength = rainbowStrength;
			target.sunFlareColour = sunFlareColour;
			target.moonFlareColour = moonFlareColour;
			
			target.cloudColor = cloudColor;
			target.shadowLength = shadowLength;
			target.shadowDirection = shadowDirection;
		}
	}
	
	public void AddLightningStrike(float strength)
	{
		// Each colour gains its own value times strength, capped at a fraction of its distance to
		// white. For example, a sky channel of 0.5 at strength 0.5 gains min(0.25, 0.3) = 0.25.
		// Alpha is unchanged because ColorMin returns zero alpha.
		skyColor1 += ColorMin(skyColor1 * strength, (Color.white - skyColor1)*0.6f);
		skyColor2 += ColorMin(skyColor2 * strength, (Color.white - skyColor2)*0.6f);
		skyColor3 += ColorMin(skyColor3 * strength, (Color.white - skyColor3)*0.6f);

		sunShapeColour += ColorMin(sunShapeColour * strength, (Color.white - sunShapeColour)*0.7f);
		moonShapeColour += ColorMin(moonShapeColour * strength, (Color.white - moonShapeColour)*0.7f);
		
		// The sun light is not capped and grows by twice itself times strength, so strength 0.5
		// doubles it, alpha included.
		sunLightColor += (sunLightColor + sunLightColor)*strength;
		
		// Fog and ambient are damped again after the cap, to 0.6 and 0.3 of the capped gain.
		fogColour += ColorMin(fogColour * strength, (Color.white - fogColour)*0.5f) * 0.6f;
		ambientColour += ColorMin(ambientColour* strength, (Color.white - ambientColour)*0.5f) * 0.3f; 
	}
	
	/// <summary>
	/// Takes the minimum of each rgb channel and forces alpha to 0, so adding the result leaves
	/// alpha unchanged.
	/// </summary>
	public Color ColorMin(Color a, Color b)
	{
		Color c;
		c.r = Mathf.Min(a.r, b.r);
		c.g = Mathf.Min(a.g, b.g);
		c.b = Mathf.Min(a.b, b.b);
		c.a = 0;
		return c;
	}
	
	/// <summary>
	/// Moves one group toward blend in place; a blendFactor of 0 keeps the current values and 1
	/// copies blend's.
	/// </summary>
	public void Blend(LightScheme blend, float blendFactor, bool isSky = false, float fogPower = 1)	
	{
		if (isSky)
		{
			skyColor1 = Color.Lerp(skyColor1, blend.skyColor1, blendFactor);
			skyColor2 = Color.Lerp(skyColor2, blend.skyColor2, blendFactor);
			skyColor3 = Color.Lerp(skyColor3, blend.skyColor3, blendFactor);
			sunShapeColour = Color.Lerp(sunShapeColour, blend.sunShapeColour, blendFactor);
			sunGlowColour = Color.Lerp(sunGlowColour, blend.sunGlowColour, blendFactor);
			moonShapeColour = Color.Lerp(moonShapeColour, blend.moonShapeColour, blendFactor);
			starFadeStart = Mathf.Lerp(starFadeStart, blend.starFadeStart, blendFactor);
			starFadeEnd = Mathf.Lerp(starFadeEnd, blend.starFadeEnd, blendFactor);
		}
		else
		{
			ambientColour = Color.Lerp(ambientColour, blend.ambientColour, blendFactor);
			fogColour = Color.Lerp(fogColour, blend.fogColour, blendFactor);
			// Fog density blends by blendFactor raised to fogPower, so with power 2 a factor of
			// 0.5 moves it only a quarter of the way.
			fogDensity = Mathf.Lerp(fogDensity, blend.fogDensity, Mathf.Pow(blendFactor, fogPower));
			
			sunLightColor = Color.Lerp(sunLightColor, blend.sunLightColor, blendFactor);
			sunFlareColour = Color.Lerp(sunFlareColour, blend.sunFlareColour, blendFactor);
			rainbowStrength = Mathf.Lerp(rainbowStrength, blend.rainbowStrength, blendFactor);
			moonFlareColour = Color.Lerp(moonFlareColour, blend.moonFlareColour, blendFactor);

			cloudColor = Color.Lerp(cloudColor, blend.cloudColor, blendFactor);
			shadowLength = Mathf.Lerp(shadowLength, blend.shadowLength, blendFactor);
			shadowDirection = Mathf.Lerp(shadowDirection, blend.shadowDirection, blendFactor);
		}
	}
	
	/// <summary>
	/// Adds adjustAmount to each rgb channel of the fog, sky, sun shape and moon shape colours,
	/// with no clamping; alpha stays.
	/// </summary>
	public void AdjustSky()
	{
		fogColour += new Color(adjustAmount, adjustAmount, adjustAmount, 0);
		skyColor1 += new Color(adjustAmount, adjustAmount, adjustAmount, 0);
		skyColor2 += new Color(adjustAmount, adjustAmount, adjustAmount, 0);
		skyColor3 += new Color(adjustAmount, adjustAmount, adjustAmount, 0);
		sunShapeColour += new Color(adjustAmount, adjustAmount, adjustAmount, 0);
		moonShapeColour += new Color(adjustAmount, adjustAmount, adjustAmount, 0);
	}

}
