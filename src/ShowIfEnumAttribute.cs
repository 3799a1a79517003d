using UnityEngine;

// Shows a field only while the named enum field holds one of the values.
public class ShowIfEnumAttribute : PropertyAttribute {
	public readonly string enumField;
	public readonly int[] values;

	public ShowIfEnumAttribute(string enumField, params int[] values) {
		this.enumField = enumField;
		this.values = values;
	}
}
