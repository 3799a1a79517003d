using UnityEngine;

// Shows a field in the inspector without allowing edits.
public class ReadOnlyAttribute : PropertyAttribute {
}
