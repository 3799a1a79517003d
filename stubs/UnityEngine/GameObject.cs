// Stand-in for UnityEngine.GameObject (Unity engine): a named object in the scene with a Transform
// and components, active or not, with the Unity 4 component shortcuts.
using System;
using System.Collections.Generic;

namespace UnityEngine {
    public sealed class GameObject : Object {
        internal readonly List<Component> components = new List<Component>();
        internal bool selfActive = true;
        internal bool keepOnLoad;
        Transform trans;

        public GameObject(string name) {
            this.name = name;
            tag = "Untagged";
            trans = new Transform();
            Attach(trans);
            Scene.objects.Add(this);
        }

        public Transform transform { get { return trans; } }
        public GameObject gameObject { get { return this; } }
        public int layer { get; set; }
        public string tag { get; set; }
        public bool activeSelf { get { return selfActive; } }

        public bool activeInHierarchy {
            get {
                Transform p = trans.parentTransform;
                return selfActive && !destroyed && (p == null || p.gameObject.activeInHierarchy);
            }
        }

        // Active objects only, as Unity finds them.
        public static GameObject Find(string name) {
            foreach (GameObject go in Scene.objects) {
                if (go.name == name && go.activeInHierarchy) {
                    return go;
                }
            }
            return null;
        }

        // Awake (the first time), OnEnable or OnDisable go to the scripts whose state changes.
        public void SetActive(bool value) {
            if (selfActive == value) {
                return;
            }
            selfActive = value;
            Scene.Refresh(this);
        }

        public bool CompareTag(string tag) {
            return this.tag == tag;
        }

        public T GetComponent<T>() {
            foreach (Component c in components) {
                if (c is T) {
                    return (T)(object)c;
                }
            }
            return default(T);
        }

        public Component GetComponent(Type type) {
            foreach (Component c in components) {
                if (type.IsInstanceOfType(c)) {
                    return c;
                }
            }
            return null;
        }

        // This object, then its children depth first.
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) {
            List<T> found = new List<T>();
            Collect(trans, found, includeInactive);
            return found.ToArray();
        }

        static void Collect<T>(Transform t, List<T> found, bool includeInactive) {
            if (includeInactive || t.gameObject.activeInHierarchy) {
                foreach (Component c in t.gameObject.components) {
                    if (c is T) {
                        found.Add((T)(object)c);
                    }
                }
            }
            foreach (Transform child in t.children) {
                Collect(child, found, includeInactive);
            }
        }

        public T AddComponent<T>() where T : Component {
            return (T)AddComponent(typeof(T));
        }

        // Adds the component that [RequireComponent] asks for first; on an active object the new
        // script gets Awake and OnEnable before this returns.
        public Component AddComponent(Type type) {
            foreach (RequireComponent require in type.GetCustomAttributes(typeof(RequireComponent), true)) {
                if (GetComponent(require.type) == null) {
                    AddComponent(require.type);
                }
            }
            Component c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            if (c is MonoBehaviour) {
                ((MonoBehaviour)c).Refresh();
            }
            return c;
        }

        internal void Attach(Component c) {
            c.owner = this;
            components.Add(c);
            if (c is MonoBehaviour) {
                Scene.behaviours.Add((MonoBehaviour)c);
            }
        }

        // Calls the method on every script of this object, the value passed if it takes one.
        public void SendMessage(string methodName) {
            Scene.SendToObject(this, methodName, null, false);
        }

        public void SendMessage(string methodName, object value) {
            Scene.SendToObject(this, methodName, value, true);
        }

        // Unity 4 shortcuts.
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
        public Collider2D collider2D { get { return GetComponent<Collider2D>(); } }
        public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }
    }
}
