using UnityEngine;

// Marks a Color field that gets the inspector colour helper.
public class ColorAdjustAttribute : PropertyAttribute {
}
