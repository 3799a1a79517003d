using UnityEngine;

// Marks an int drawn with increment and decrement buttons.
public class IntIncAttribute : PropertyAttribute {
}
