using UnityEngine;

// Marks an int that picks a weather system by index.
public class WeatherAttribute : PropertyAttribute {
}
