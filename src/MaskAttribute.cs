using UnityEngine;

// Marks a [Flags] enum field drawn as a multi-select mask.
public class MaskAttribute : PropertyAttribute {
}
