// Stand-in for UnityEngine.PropertyAttribute (Unity engine): base of inspector field attributes,
// the game's own ones included.
using System;

namespace UnityEngine {
    [AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
    public abstract class PropertyAttribute : Attribute {
    }
}
