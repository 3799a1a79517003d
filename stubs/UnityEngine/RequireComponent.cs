// Stand-in for UnityEngine.RequireComponent (Unity engine): AddComponent adds this type first.
using System;

namespace UnityEngine {
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public sealed class RequireComponent : Attribute {
        internal readonly Type type;

        public RequireComponent(Type requiredComponent) {
            type = requiredComponent;
        }
    }
}
