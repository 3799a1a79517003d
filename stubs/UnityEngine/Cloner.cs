// Stand-in for the copy that Unity's Instantiate makes (internal): the hierarchy is cloned and the
// components' fields copied as Unity serialises them; references to objects inside the clone are
// pointed at the clone, others stay.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine {
    internal static class Cloner {
        static readonly Assembly engine = typeof(Object).Assembly;
        static readonly Dictionary<Type, List<FieldInfo>> fieldCache = new Dictionary<Type, List<FieldInfo>>();

        // Every original the game instantiates is a GameObject (a prefab).
        internal static Object Clone(Object original, bool place, Vector3 position, Quaternion rotation) {
            // A component passed in fails this cast, unlike Unity, which clones the component's
            // whole object and returns the copy of that component.
            GameObject root = (GameObject)original;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject clone = CloneTree(root, null, map);
            foreach (KeyValuePair<Object, Object> pair in map) {
                if (pair.Key is Component) {
                    CopyFields(pair.Key, pair.Value, map, 0);
                }
            }
            clone.name = root.name + "(Clone)";
            // The clone has no parent; it stands where the original stands unless told otherwise.
            clone.transform.position = place ? position : root.transform.position;
            clone.transform.rotation = place ? rotation : root.transform.rotation;
            Scene.Refresh(clone);   // Awake and OnEnable now, when active
            return clone;
        }

        // New objects and blank components for the whole tree; no messages yet.
        static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map) {
            GameObject go = new GameObject(source.name);
            go.layer = source.layer;
            go.tag = source.tag;
            go.selfActive = source.selfActive;
            go.transform.Link(parent);
            map[source] = go;
            map[source.transform] = go.transform;
            foreach (Component c in source.components) {
                if (!(c is Transform)) {
                    Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
                    go.Attach(copy);
                    map[c] = copy;
                }
            }
            foreach (Transform child in source.transform.children) {
                CloneTree(child.gameObject, go.transform, map);
            }
            return go;
        }

        static void CopyFields(object source, object target, Dictionary<Object, Object> map, int depth) {
            foreach (FieldInfo f in Fields(source.GetType())) {
                f.SetValue(target, Copy(f.GetValue(source), map, depth));
            }
        }

        static object Copy(object value, Dictionary<Object, Object> map, int depth) {
            // A null reference stays null in the clone, unlike Unity, which turns a null
            // serialised array or list into an empty one and a null field of a serialisable class
            // into a new instance.
            if (value == null) {
                return null;
            }
            Object unityObject = value as Object;
            if (!ReferenceEquals(unityObject, null)) {
                Object inClone;
                return map.TryGetValue(unityObject, out inClone) ? inClone : unityObject;
            }
            Type t = value.GetType();
            if (t.IsValueType || value is string) {
                return value;
            }
            if (depth > 7) {
                return null;   // Unity's serialisation depth limit
            }
            if (value is Array) {
                Array source = (Array)value;
                Array copy = Array.CreateInstance(t.GetElementType(), source.Length);
                for (int i = 0; i < source.Length; i++) {
                    copy.SetValue(Copy(source.GetValue(i), map, depth + 1), i);
                }
                return copy;
            }
            if (value is IList) {
                IList copy = (IList)Activator.CreateInstance(t);
                foreach (object item in (IList)value) {
                    copy.Add(Copy(item, map, depth + 1));
                }
                return copy;
            }
            object plain = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
            CopyFields(value, plain, map, depth + 1);
            return plain;
        }

        // The fields Unity serialises: public ones in game scripts, every field in the stand-ins'
        // own types; never static, readonly or [NonSerialized] ones, and only of types Unity can
        // serialise.
        static List<FieldInfo> Fields(Type type) {
            List<FieldInfo> fields;
            if (fieldCache.TryGetValue(type, out fields)) {
                return fields;
            }
            fields = new List<FieldInfo>();
            for (Type t = type; t != null; t = t.BaseType) {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute)) || !Serialisable(f.FieldType)) {
                        continue;
                    }
                    // A private field marked [SerializeField] in a game script is not copied here,
                    // unlike Unity, which copies it.
                    if (f.IsPublic || t.Assembly == engine) {
                        fields.Add(f);
                    }
                }
            }
            fieldCache[type] = fields;
            return fields;
        }

        static bool Serialisable(Type t) {
            if (t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) {
                return true;
            }
            if (t.IsArray) {
                return t.GetArrayRank() == 1 && Serialisable(t.GetElementType());
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) {
                return Serialisable(t.GetGenericArguments()[0]);
            }
            return t.IsClass && !t.IsAbstract && !t.IsGenericType && !typeof(Delegate).IsAssignableFrom(t)
                && t.Assembly != typeof(object).Assembly && (t.IsDefined(typeof(SerializableAttribute), false) || t.Assembly == engine);
        }
    }
}
