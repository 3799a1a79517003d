// Stand-in for the Unity engine's scene and player loop (internal): the live objects, messages sent to
// scripts by name, activation, destruction, level loading and the order of one frame.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
    internal static class Scene {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<GameObject> doomed = new List<GameObject>();
        static readonly Dictionary<(Type, string, bool), MethodInfo> methods = new Dictionary<(Type, string, bool), MethodInfo>();
        static readonly Dictionary<MonoBehaviour, bool> seen = new Dictionary<MonoBehaviour, bool>();   // last visibility told

        // One frame in Unity's order.
        internal static void Frame() {
            Input.NextFrame();
            Time.NextFrame();
            Starts();
            while (Time.NextFixedStep()) {
                Each("FixedUpdate");
                Physics2D.Step(Time.fixedDeltaTime);
                Coroutine.Resume(Coroutine.Wait.FixedUpdate);
                Time.inFixedStep = false;
            }
            Starts();
            Each("Update");
            MonoBehaviour.RunInvokes();
            Coroutine.Resume(Coroutine.Wait.Frame);
            Each("LateUpdate");
            Render();
            // OnGUI runs once per frame in this stub. Unity calls it several times per frame, once
            // for each GUI event such as layout and repaint.
            Each("OnGUI");
            Host.guiClicks.Clear();
            Host.guiSlides.Clear();
            while (doomed.Count > 0) {
                GameObject go = doomed[0];
                doomed.RemoveAt(0);
                DestroyNow(go);
            }
        }

        // Start before a script's first update, also for scripts that other Starts make.
        static void Starts() {
            bool again = true;
            while (again) {
                again = false;
                foreach (MonoBehaviour b in behaviours.ToArray()) {
                    if (b.live && !b.started) {
                        b.started = true;
                        again = true;
                        Send(b, "Start");
                    }
                }
            }
        }

        static void Each(string message) {
            foreach (MonoBehaviour b in behaviours.ToArray()) {
                if (b.live && b.started) {
                    Send(b, message);
                }
            }
        }

        // The drawing part of the frame: OnPreCull for scripts beside an enabled camera, and
        // OnBecameVisible/OnBecameInvisible when a renderer's visibility changes.
        static void Render() {
            foreach (Camera cam in Active<Camera>()) {
                if (cam.enabled) {
                    foreach (Component c in cam.gameObject.components.ToArray()) {
                        MonoBehaviour b = c as MonoBehaviour;
                        if (b != null && b.live) {
                            Send(b, "OnPreCull");
                        }
                    }
                }
            }
            foreach (MonoBehaviour b in behaviours.ToArray()) {
                Type t = b.GetType();
                if (b.destroyed || FindMethod(t, "OnBecameVisible", false) == null && FindMethod(t, "OnBecameInvisible", false) == null) {
                    continue;
                }
                Renderer r = b.GetComponent<Renderer>();
                if (r == null) {
                    continue;
                }
                bool was;
                seen.TryGetValue(b, out was);
                bool visible = r.isVisible;
                if (visible != was) {
                    seen[b] = visible;
                    Send(b, visible ? "OnBecameVisible" : "OnBecameInvisible");
                }
            }
        }

        // A message method by name, private ones and those of base classes too; with takesValue a
        // method with one parameter is preferred, else only methods without parameters are taken.
        internal static MethodInfo FindMethod(Type type, string name, bool takesValue) {
            var key = (type, name, takesValue);
            MethodInfo found;
            if (methods.TryGetValue(key, out found)) {
                return found;
            }
            MethodInfo bare = null;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType) {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
                    if (m.Name != name) {
                        continue;
                    }
                    int count = m.GetParameters().Length;
                    if (count == 1 && takesValue) {
                        found = m;
                        break;
                    }
                    if (count == 0 && bare == null) {
                        bare = m;
                    }
                }
            }
            found = found ?? bare;
            methods[key] = found;
            return found;
        }

        internal static void Send(MonoBehaviour b, string message) {
            MethodInfo m = FindMethod(b.GetType(), message, false);
            if (m != null) {
                Call(b, m, null);
            }
        }

        internal static void Send(MonoBehaviour b, string message, object value) {
            MethodInfo m = FindMethod(b.GetType(), message, true);
            if (m != null) {
                Call(b, m, value);
            }
        }

        // An exception is logged and the frame goes on, as in Unity.
        static void Call(MonoBehaviour b, MethodInfo m, object value) {
            try {
                m.Invoke(b, m.GetParameters().Length == 1 ? new object[] { value } : null);
            } catch (Exception e) {
                Debug.LogError((e is TargetInvocationException ? e.InnerException : e).ToString());
            }
        }

        // To every script on the object, enabled or not (as SendMessage and the physics messages go).
        internal static void SendToObject(GameObject go, string message, object value, bool hasValue) {
            // A message that no script on the object handles is dropped silently here. Unity's
            // SendMessage, with its default RequireReceiver option, logs an error instead.
            foreach (Component c in go.components.ToArray()) {
                MonoBehaviour b = c as MonoBehaviour;
                if (b != null) {
                    if (hasValue) {
                        Send(b, message, value);
                    } else {
                        Send(b, message);
                    }
                }
            }
        }

        // To every script on an active object.
        internal static void Broadcast(string message) {
            foreach (MonoBehaviour b in behaviours.ToArray()) {
                if (b.gameObject.activeInHierarchy) {
                    Send(b, message);
                }
            }
        }

        // Brings the scripts of go and its children in line with their objects' active state.
        internal static void Refresh(GameObject go) {
            if (go.destroyed) {
                return;
            }
            foreach (Component c in go.components.ToArray()) {
                if (c is MonoBehaviour) {
                    ((MonoBehaviour)c).Refresh();
                }
            }
            foreach (Transform child in go.transform.children.ToArray()) {
                Refresh(child.gameObject);
            }
        }

        // Components of the type on active objects.
        internal static IEnumerable<Object> Active(Type type) {
            for (int i = 0; i < objects.Count; i++) {
                GameObject go = objects[i];
                if (!go.activeInHierarchy) {
                    continue;
                }
                for (int k = 0; k < go.components.Count; k++) {
                    if (type.IsInstanceOfType(go.components[k])) {
                        yield return go.components[k];
                    }
                }
            }
        }

        internal static List<T> Active<T>() where T : Component {
            List<T> found = new List<T>();
            foreach (Object o in Active(typeof(T))) {
                found.Add((T)o);
            }
            return found;
        }

        // Every object the game destroys is a GameObject.
        internal static void Destroy(Object o) {
            // Passing a component throws InvalidCastException in this stub. Unity's Object.Destroy
            // accepts a component and removes only that component.
            GameObject go = (GameObject)o;
            if (!doomed.Contains(go)) {
                doomed.Add(go);
            }
        }

        // OnDisable, then OnDestroy for scripts that had woken, then the objects read as null.
        internal static void DestroyNow(Object o) {
            GameObject go = (GameObject)o;
            if (go.destroyed) {
                return;
            }
            List<GameObject> tree = new List<GameObject>();
            Gather(go, tree);
            List<Component> parts = new List<Component>();
            foreach (GameObject g in tree) {
                parts.AddRange(g.components);
            }
            Kill(parts);
            go.transform.Link(null);
            foreach (GameObject g in tree) {
                g.destroyed = true;
                objects.Remove(g);
            }
        }

        static void Gather(GameObject go, List<GameObject> tree) {
            tree.Add(go);
            foreach (Transform child in go.transform.children) {
                Gather(child.gameObject, tree);
            }
        }

        static void Kill(List<Component> parts) {
            foreach (Component c in parts) {
                MonoBehaviour b = c as MonoBehaviour;
                if (b != null && b.live) {
                    b.live = false;
                    Send(b, "OnDisable");
                }
            }
            foreach (Component c in parts) {
                MonoBehaviour b = c as MonoBehaviour;
                if (b != null && b.awoken) {
                    Send(b, "OnDestroy");
                }
            }
            foreach (Component c in parts) {
                c.destroyed = true;
                MonoBehaviour b = c as MonoBehaviour;
                if (b != null) {
                    b.StopAllCoroutines();
                    b.CancelInvoke();
                    behaviours.Remove(b);
                    seen.Remove(b);
                }
            }
        }

        // Application.LoadLevel's work.
        internal static void LoadLevel(int index) {
            foreach (GameObject go in objects.ToArray()) {
                if (go.transform.parent == null && !go.keepOnLoad) {
                    DestroyNow(go);
                }
            }
            if (Host.buildLevel != null) {
                Host.buildLevel(index);
            }
            foreach (MonoBehaviour b in behaviours.ToArray()) {
                if (b.gameObject.activeInHierarchy) {
                    Send(b, "OnLevelWasLoaded", index);
                }
            }
        }

        // Host.Reset(): everything goes at once, with no messages.
        internal static void Clear() {
            foreach (GameObject go in objects) {
                go.destroyed = true;
                foreach (Component c in go.components) {
                    c.destroyed = true;
                }
            }
            objects.Clear();
            behaviours.Clear();
            doomed.Clear();
            seen.Clear();
            Coroutine.running.Clear();
            MonoBehaviour.ClearInvokes();
        }
    }
}
