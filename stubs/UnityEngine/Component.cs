// Stand-in for UnityEngine.Component (Unity engine): a part of a GameObject, with the GameObject's
// lookups and the Unity 4 shortcuts the game calls.
using System;

namespace UnityEngine {
    public class Component : Object {
        [NonSerialized] internal GameObject owner;

        public GameObject gameObject { get { return owner; } }
        public Transform transform { get { return owner.transform; } }

        public override string name {
            get { return owner.name; }
        }

        public string tag { get { return owner.tag; } }

        public bool CompareTag(string tag) { return owner.tag == tag; }

        public T GetComponent<T>() { return owner.GetComponent<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return owner.GetComponentsInChildren<T>(includeInactive); }

        // This object, then its children depth first; active objects only.
        public T GetComponentInChildren<T>() {
            T[] all = owner.GetComponentsInChildren<T>();
            return all.Length > 0 ? all[0] : default(T);
        }

        // Unity 4 shortcuts.
        public Collider2D collider2D { get { return GetComponent<Collider2D>(); } }
        public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }
        public Camera camera { get { return GetComponent<Camera>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }
    }
}
