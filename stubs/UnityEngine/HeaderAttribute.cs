// Stand-in for UnityEngine.HeaderAttribute (Unity engine): an inspector heading above a field.
using System;

namespace UnityEngine {
    [AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = true)]
    public class HeaderAttribute : PropertyAttribute {
        public HeaderAttribute(string header) {
        }
    }
}
