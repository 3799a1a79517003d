using UnityEngine;

// Marks a string field that holds a localisation key.
public class LocalizeAttribute : PropertyAttribute {
}
