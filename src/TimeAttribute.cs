using UnityEngine;

// Marks a float that holds a 0..360 clock value, drawn as a time of day.
public class TimeAttribute : PropertyAttribute {
}
