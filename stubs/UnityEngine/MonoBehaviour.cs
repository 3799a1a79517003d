// Stand-in for UnityEngine.MonoBehaviour (Unity engine): the base of scripts, with its place in the
// frame loop (Awake, OnEnable, Start...), coroutines and Invoke.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
    public class MonoBehaviour : Behaviour {
        [NonSerialized] internal bool awoken;   // Awake has run
        [NonSerialized] internal bool started;  // Start has run
        [NonSerialized] internal bool live;     // OnEnable has run, OnDisable not since

        class Pending {
            public MonoBehaviour owner;
            public string method;
            public double due;
        }
        static readonly List<Pending> invokes = new List<Pending>();

        // Awake the first time the object is active, then OnEnable/OnDisable as "active and enabled"
        // changes. Deactivating the object stops its coroutines, as in Unity.
        internal void Refresh() {
            if (destroyed) {
                return;
            }
            if (!awoken && gameObject.activeInHierarchy) {
                awoken = true;
                Scene.Send(this, "Awake");
            }
            bool on = enabled && gameObject.activeInHierarchy;
            if (on == live) {
                return;
            }
            live = on;
            if (!on && !gameObject.activeInHierarchy) {
                StopAllCoroutines();
            }
            Scene.Send(this, on ? "OnEnable" : "OnDisable");
        }

        // Runs the routine to its first yield now; on an inactive object it does not start.
        public Coroutine StartCoroutine(IEnumerator routine) {
            return CanStart() ? new Coroutine(this, routine, null) : null;
        }

        public Coroutine StartCoroutine(string methodName) {
            return StartCoroutine(methodName, null);
        }

        public Coroutine StartCoroutine(string methodName, object value) {
            if (!CanStart()) {
                return null;
            }
            MethodInfo m = Scene.FindMethod(GetType(), methodName, true);
            IEnumerator routine = (IEnumerator)m.Invoke(this, m.GetParameters().Length == 1 ? new object[] { value } : null);
            return new Coroutine(this, routine, methodName);
        }

        bool CanStart() {
            if (!gameObject.activeInHierarchy) {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return false;
            }
            return true;
        }

        // Stops only the coroutines that were started by this name, as Unity does.
        public void StopCoroutine(string methodName) {
            foreach (Coroutine c in Coroutine.running.ToArray()) {
                if (c.owner == this && c.methodName == methodName) {
                    c.Stop();
                }
            }
        }

        public void StopAllCoroutines() {
            foreach (Coroutine c in Coroutine.running.ToArray()) {
                if (c.owner == this) {
                    c.Stop();
                }
            }
        }

        // Calls the method after that many seconds of scaled time.
        public void Invoke(string methodName, float time) {
            Pending p = new Pending();
            p.owner = this;
            p.method = methodName;
            p.due = Time.now + time;
            invokes.Add(p);
        }

        public void CancelInvoke() {
            invokes.RemoveAll(p => p.owner == this);
        }

        public void CancelInvoke(string methodName) {
            invokes.RemoveAll(p => p.owner == this && p.method == methodName);
        }

        // The frame loop's Invoke step: calls what is due (destroying a script cancels its invokes).
        internal static void RunInvokes() {
            foreach (Pending p in invokes.ToArray()) {
                if (Time.now >= p.due && invokes.Remove(p)) {
                    Scene.Send(p.owner, p.method);
                }
            }
        }

        internal static void ClearInvokes() {
            invokes.Clear();
        }
    }
}
