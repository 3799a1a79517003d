using UnityEngine;

// Chooses how an array field is drawn in the inspector.
public class ArrayAttribute : PropertyAttribute {
	public readonly ArrayOption option;

	public ArrayAttribute(ArrayOption option) {
		this.option = option;
	}
}
