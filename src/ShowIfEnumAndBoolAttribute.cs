using UnityEngine;

// Shows a field only while the enum field holds one of the values and the bool field equals boolValue.
public class ShowIfEnumAndBoolAttribute : PropertyAttribute {
	public readonly string enumField;
	public readonly int[] values;
	public readonly string boolField;
	public readonly bool boolValue;

	public ShowIfEnumAndBoolAttribute(string enumField, int[] values, string boolField, bool boolValue) {
		this.enumField = enumField;
		this.values = values;
		this.boolField = boolField;
		this.boolValue = boolValue;
	}
}
