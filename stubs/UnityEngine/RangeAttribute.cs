// Stand-in for UnityEngine.RangeAttribute (Unity engine): the inspector slider limits of a field.
using System;

namespace UnityEngine {
    [AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
    public sealed class RangeAttribute : PropertyAttribute {
        public RangeAttribute(float min, float max) {
        }
    }
}
