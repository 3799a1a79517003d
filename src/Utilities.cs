using UnityEngine;
using System.IO;
using System.Text;
using System.Xml.Serialization;

/// <summary>
/// Shared helpers: facing a direction, angles, hill easing, GUI easing, clock text, inspector
/// labels and XML export.
/// </summary>
public static class Utilities {

	// Turns trans about z so that its right side faces direction, easing at speed, or at once
	// when smooth is false. angleOffset is added to the direction's angle.
	public static void RotateToFaceDirection(Transform trans, Vector3 direction, float speed, float angleOffset = 0, bool smooth = true) {
		// No direction to face: keep the current rotation
		if (direction.sqrMagnitude < 0.000001f) {
			return;
		}
		float angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg + angleOffset;
		Quaternion target = Quaternion.Euler(0, 0, angle);
		trans.rotation = smooth ? Quaternion.Slerp(trans.rotation, target, speed * Time.deltaTime) : target;
	}

	// Degrees clockwise from (1,0), in 0..360, the same sense as Player.playerAngle, so that a
	// downhill direction gives 0..90.
	public static float GetAngleFromVector(Vector2 direction) {
		return Mathf.Repeat(-Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg, 360);
	}

	// start + change * ease(t / duration) for the hill's shape. Not clamped: outside 0..duration
	// the circular shapes give NaN, as does a zero duration.
	public static float EaseCurve(HillShape shape, float start, float change, float t, float duration) {
		float x = t / duration;
		float e;
		switch (shape) {
			case HillShape.SineIn: e = 1 - Mathf.Cos(x * Mathf.PI / 2); break;
			case HillShape.SineOut: e = Mathf.Sin(x * Mathf.PI / 2); break;
			case HillShape.SineInOut: e = (1 - Mathf.Cos(x * Mathf.PI)) / 2; break;
			case HillShape.QuadIn: e = x * x; break;
			case HillShape.QuadOut: e = x * (2 - x); break;
			case HillShape.QuadInOut: e = x < 0.5f ? 2 * x * x : 1 - 2 * (1 - x) * (1 - x); break;
			case HillShape.CircIn: e = 1 - Mathf.Sqrt(1 - x * x); break;
			case HillShape.CircOut: e = Mathf.Sqrt(1 - (x - 1) * (x - 1)); break;
			case HillShape.CircInOut:
				e = x < 0.5f ? (1 - Mathf.Sqrt(1 - 4 * x * x)) / 2 : (1 + Mathf.Sqrt(1 - (2 - 2 * x) * (2 - 2 * x))) / 2;
				break;
			default: e = x; break;
		}
		return start + change * e;
	}

	// The value LeanTween's ease gives at t (0..1) between from and to
	public static float LeanTweenValue(LeanTweenType ease, float from, float to, float t) {
		const float s = 1.70158f;
		float e;
		switch (ease) {
			case LeanTweenType.easeInQuad: e = t * t; break;
			case LeanTweenType.easeOutQuad: e = t * (2 - t); break;
			case LeanTweenType.easeInOutQuad: e = t < 0.5f ? 2 * t * t : 1 - 2 * (1 - t) * (1 - t); break;
			case LeanTweenType.easeInOutCubic: e = t < 0.5f ? 4 * t * t * t : 1 + 4 * (t - 1) * (t - 1) * (t - 1); break;
			case LeanTweenType.easeInOutSine: e = (1 - Mathf.Cos(Mathf.PI * t)) / 2; break;
			case LeanTweenType.easeOutExpo: e = 1 - Mathf.Pow(2, -10 * t); break;
			case LeanTweenType.easeInBack: e = t * t * ((s + 1) * t - s); break;
			case LeanTweenType.easeOutBack: e = (t - 1) * (t - 1) * ((s + 1) * (t - 1) + s) + 1; break;
			case LeanTweenType.easeOutElastic:
				e = t <= 0 || t >= 1 ? Mathf.Clamp01(t) : 1 + Mathf.Pow(2, -10 * t) * Mathf.Sin((t - 0.075f) * (2 * Mathf.PI) / 0.3f);
				break;
			default: e = t; break;
		}
		return from + (to - from) * e;
	}

	// A 0..360 clock as 24-hour time, "HH:mm" (0 is noon, 15 units an hour)
	public static StringBuilder FormatTime(float clock, ref StringBuilder sb) {
		if (sb == null) {
			sb = new StringBuilder(5);
		}
		int minutes = (int)(Mathf.Repeat(clock + 180, 360) * 4) % 1440;
		sb.Length = 0;
		sb.Append((minutes / 60).ToString("00")).Append(':').Append((minutes % 60).ToString("00"));
		return sb;
	}

	// "_bestDistance" -> "Best Distance"
	public static string FormatVariableName(string fieldName) {
		StringBuilder sb = new StringBuilder();
		string name = fieldName.TrimStart('_');
		for (int i = 0; i < name.Length; i++) {
			char c = name[i];
			if (c == '_') {
				c = ' ';
			} else if (i == 0) {
				c = char.ToUpperInvariant(c);
			} else if (char.IsUpper(c) && name[i - 1] != '_' && !char.IsUpper(name[i - 1])) {
				sb.Append(' ');
			}
			sb.Append(c);
		}
		return sb.ToString();
	}

	// Writes obj as UTF-8 XML to <dataPath>/XML/<type name>.xml ("ScriptedEvent[]" -> "ScriptedEvents")
	public static void SerializeToXML<T>(T obj) {
		string folder = Path.Combine(Application.dataPath, "XML");
		Directory.CreateDirectory(folder);
		Utf8StringWriter writer = new Utf8StringWriter();
		new XmlSerializer(typeof(T)).Serialize(writer, obj);
		string path = Path.Combine(folder, typeof(T).Name.Replace("[]", "s") + ".xml");
		File.WriteAllText(path, writer.ToString(), new UTF8Encoding(false));
		Debug.Log("Saved " + path);
	}
}
