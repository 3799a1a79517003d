// Stand-in for UnityEngine.HideInInspector (Unity engine): hides a field from the inspector.
using System;

namespace UnityEngine {
    [AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
    public sealed class HideInInspector : Attribute {
    }
}
