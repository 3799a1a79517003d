// Stand-in for UnityEngine.Coroutine (Unity engine): a running coroutine, and the scheduler that
// resumes coroutines at the points of the frame their yields ask for.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
    public sealed class Coroutine {
        internal enum Wait { Frame, Seconds, FixedUpdate }

        internal static readonly List<Coroutine> running = new List<Coroutine>();

        internal readonly MonoBehaviour owner;
        internal readonly string methodName;   // set when started by name
        readonly IEnumerator routine;
        bool done;
        Wait wait;
        double until;
        int lastFrame;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName) {
            this.owner = owner;
            this.routine = routine;
            this.methodName = methodName;
            running.Add(this);
            Step();
        }

        // Runs to the next yield.
        void Step() {
            lastFrame = Time.frameCount;
            bool more;
            try {
                more = routine.MoveNext();
            } catch (Exception e) {
                Debug.LogError(e.ToString());
                Stop();
                return;
            }
            if (!more) {
                Stop();
                return;
            }
            object y = routine.Current;
            if (y is WaitForSeconds) {
                wait = Wait.Seconds;
                until = Time.now + ((WaitForSeconds)y).seconds;
            } else if (y is WaitForFixedUpdate) {
                wait = Wait.FixedUpdate;
            } else {
                wait = Wait.Frame;   // null or 0: the next frame
            }
        }

        internal void Stop() {
            done = true;
            running.Remove(this);
        }

        // Resumes the coroutines waiting for this point of the frame: Frame is the point after
        // Update (null, 0, WaitForSeconds), FixedUpdate the end of a fixed step.
        internal static void Resume(Wait point) {
            foreach (Coroutine c in running.ToArray()) {
                if (c.done) {
                    continue;
                }
                bool ready;
                if (point == Wait.Frame) {
                    ready = c.lastFrame < Time.frameCount && (c.wait == Wait.Frame || c.wait == Wait.Seconds && Time.now >= c.until);
                } else {
                    ready = c.wait == point;
                }
                if (ready) {
                    c.Step();
                }
            }
        }
    }
}
