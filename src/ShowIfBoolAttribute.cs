using UnityEngine;

// Shows a field only while the named bool field equals value.
public class ShowIfBoolAttribute : PropertyAttribute {
	public readonly string boolField;
	public readonly bool value;

	public ShowIfBoolAttribute(string boolField, bool value) {
		this.boolField = boolField;
		this.value = value;
	}
}
