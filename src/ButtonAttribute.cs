using System;
using UnityEngine;

// Inspector button drawn in place of a bool field; it calls the named method on the owner.
[AttributeUsage(AttributeTargets.Field)]
public class ButtonAttribute : PropertyAttribute {
	public readonly Type ownerType;
	public readonly string methodName;

	// Bare form: the owner polls the bool itself.
	public ButtonAttribute() {
	}

	public ButtonAttribute(Type ownerType, string methodName) {
		this.ownerType = ownerType;
		this.methodName = methodName;
	}
}
