/// <summary>
/// The easing curve of a hill segment or an item pattern (Utilities.EaseCurve).
/// </summary>
public enum HillShape {
	Linear,
	SineIn,
	SineOut,
	SineInOut,
	QuadIn,
	QuadOut,
	QuadInOut,
	CircIn,
	CircOut,
	CircInOut
}
