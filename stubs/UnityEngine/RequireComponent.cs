// Stand-in for UnityEngine.RequireComponent (Unity engine): AddComponent adds these types first.
using System;

namespace UnityEngine {
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public sealed class RequireComponent : Attribute {
        internal readonly Type[] types;

        public RequireComponent(Type requiredComponent) {
            types = new Type[] { requiredComponent };
        }
    }
}
