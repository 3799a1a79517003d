// Stand-in for UnityEngine.ExecuteInEditMode (Unity engine): marks scripts that also run in the
// editor; there is no editor here, so it changes nothing.
using System;

namespace UnityEngine {
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute {
    }
}
