// Stand-in for UnityEngine.Coroutine (Unity engine): a running coroutine, and the scheduler that
// resumes coroutines at the points of the frame their yields ask for.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
    public sealed class Coroutine : YieldInstruction {
        internal enum Wait { Frame, Seconds, FixedUpdate, EndOfFrame, Routine }

        internal static readonly List<Coroutine> running = new List<Coroutine>();

        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator routine;
        internal readonly string methodName;   // set when started by name
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();   // nested routines, innermost on top
        bool done;
        Wait wait;
        double until;
        Coroutine awaited;
        int lastFrame;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName) {
            this.owner = owner;
            this.routine = routine;
            this.methodName = methodName;
            stack.Push(routine);
            running.Add(this);
            Step();
        }

        // Runs to the next yield. A yielded IEnumerator runs to its end before the outer one goes on.
        void Step() {
            lastFrame = Time.frameCount;
            while (!done) {
                IEnumerator top = stack.Peek();
                bool more;
                try {
                    more = top.MoveNext();
                } catch (Exception e) {
                    Debug.LogError(e.ToString());
                    Stop();
                    return;
                }
                if (done) {
                    return;   // stopped from inside
                }
                if (!more) {
                    stack.Pop();
                    if (stack.Count == 0) {
                        Stop();
                    }
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator) {
                    stack.Push((IEnumerator)y);
                    continue;
                }
                if (y is WaitForSeconds) {
                    wait = Wait.Seconds;
                    until = Time.now + ((WaitForSeconds)y).seconds;
                } else if (y is WaitForFixedUpdate) {
                    wait = Wait.FixedUpdate;
                } else if (y is WaitForEndOfFrame) {
                    wait = Wait.EndOfFrame;
                } else if (y is Coroutine) {
                    wait = Wait.Routine;
                    awaited = (Coroutine)y;
                } else {
                    wait = Wait.Frame;   // null, 0 or anything else: the next frame
                }
                return;
            }
        }

        internal void Stop() {
            done = true;
            running.Remove(this);
        }

        // Resumes the coroutines waiting for this point of the frame: Frame is the point after
        // Update (null, WaitForSeconds, a finished Coroutine), the others are named after theirs.
        internal static void Resume(Wait point) {
            foreach (Coroutine c in running.ToArray()) {
                if (c.done) {
                    continue;
                }
                bool ready;
                if (point == Wait.Frame) {
                    ready = c.wait == Wait.Frame && c.lastFrame < Time.frameCount
                        || c.wait == Wait.Seconds && c.lastFrame < Time.frameCount && Time.now >= c.until
                        || c.wait == Wait.Routine && c.awaited.done;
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
