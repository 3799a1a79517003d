// Stand-in for UnityEngine.Object (Unity engine): names, Instantiate, Destroy, Find, and the fake
// null (a destroyed object equals null and tests false).
using System;
using System.Collections.Generic;

namespace UnityEngine {
    public class Object {
        static int lastId;
        [NonSerialized] internal int id = ++lastId;
        [NonSerialized] internal bool destroyed;
        [NonSerialized] string objectName = "";

        public virtual string name {
            get { return objectName; }
            set { objectName = value; }
        }

        public static Object Instantiate(Object original) {
            return Cloner.Clone(original, false, Vector3.zero, Quaternion.identity);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
            return Cloner.Clone(original, true, position, rotation);
        }

        // At the end of the frame.
        public static void Destroy(Object obj) {
            Scene.Destroy(obj);
        }

        public static void DestroyImmediate(Object obj) {
            Scene.DestroyNow(obj);
        }

        // Keeps the object (a root GameObject, as every caller passes) and its children through
        // Application.LoadLevel.
        public static void DontDestroyOnLoad(Object target) {
            ((GameObject)target).keepOnLoad = true;
        }

        // Objects on active GameObjects only, as Unity finds them.
        public static Object FindObjectOfType(Type type) {
            foreach (Object o in Scene.Active(type)) {
                return o;
            }
            return null;
        }

        public static Object[] FindObjectsOfType(Type type) {
            return new List<Object>(Scene.Active(type)).ToArray();
        }

        static bool Alive(Object o) {
            return !ReferenceEquals(o, null) && !o.destroyed;
        }

        public static bool operator ==(Object a, Object b) {
            if (ReferenceEquals(a, null) || ReferenceEquals(b, null)) {
                return !Alive(a) && !Alive(b);
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) {
            return !(a == b);
        }

        public static implicit operator bool(Object o) {
            return Alive(o);
        }

        public override bool Equals(object other) {
            return other == null ? destroyed : other is Object && this == (Object)other;
        }

        public override int GetHashCode() {
            return id;
        }

        public override string ToString() {
            return name + " (" + GetType().FullName + ")";
        }
    }
}
