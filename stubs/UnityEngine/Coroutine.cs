// Stand-in for Unity's engine (coroutines and yield instructions): not Unity's code, written from the
// game's calls.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Runs coroutines as a stack of nested enumerators: Advance steps the top enumerator until it
    /// yields something to wait on, and Ready checks, in each phase of the frame, whether that wait
    /// is over (seconds, end of frame, fixed update, another coroutine finishing, a custom
    /// instruction, or the next frame). A coroutine stops when its stack empties, when its owner is
    /// no longer live, or when it throws.
    /// </summary>
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public sealed class WaitForSecondsRealtime : CustomYieldInstruction
    {
        readonly float until;
        public WaitForSecondsRealtime(float time) { until = Time.realtimeSinceStartup + time; }
        public override bool keepWaiting { get { return Time.realtimeSinceStartup < until; } }
    }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public void Reset() { }
    }
    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting { get { return !predicate(); } }
    }
    public sealed class WaitWhile : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitWhile(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting { get { return predicate(); } }
    }

    /// <summary>A running coroutine: a stack of nested enumerators and what the top one waits for.</summary>
    public sealed class Coroutine : YieldInstruction
    {
        readonly MonoBehaviour owner;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal readonly IEnumerator Root;
        internal string methodName;
        object waitingFor;
        float resumeAt;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            Root = routine;
            stack.Push(routine);
        }

        internal void Stop()
        {
            done = true;
            owner.coroutines.Remove(this);
        }

        /// <summary>Resumes the coroutine if what it waits for is over in this phase of the frame.</summary>
        internal void Advance(Engine.Phase phase)
        {
            if (done) return;
            if (phase != Engine.Phase.Immediate && !Ready(phase)) return;
            waitingFor = null;
            while (!done)
            {
                if (!owner.Live && phase != Engine.Phase.Immediate) { Stop(); return; }
                IEnumerator top = stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e)
                {
                    Engine.ReportException(e, owner, "coroutine");
                    Stop();
                    return;
                }
                if (done) return;
                if (!more)
                {
                    stack.Pop();
                    if (stack.Count == 0) { Stop(); return; }
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested && !(y is CustomYieldInstruction)) { stack.Push(nested); continue; }
                waitingFor = y ?? Engine.NextFrame;
                if (y is WaitForSeconds w) resumeAt = Time.time + w.seconds;
                waitStartFrame = Time.frameCount;
                return;
            }
        }

        int waitStartFrame;

        bool Ready(Engine.Phase phase)
        {
            switch (waitingFor)
            {
                case WaitForSeconds _: return phase == Engine.Phase.AfterUpdate && Time.frameCount > waitStartFrame && Time.time >= resumeAt - 1e-5f;
                case WaitForEndOfFrame _: return phase == Engine.Phase.EndOfFrame;
                case WaitForFixedUpdate _: return phase == Engine.Phase.AfterFixed;
                case Coroutine c: return phase == Engine.Phase.AfterUpdate && c.done;
                case CustomYieldInstruction cy: return phase == Engine.Phase.AfterUpdate && Time.frameCount > waitStartFrame && !cy.keepWaiting;
                default:
                    // yield null and anything else: the next frame, after Update.
                    return phase == Engine.Phase.AfterUpdate && Time.frameCount > waitStartFrame;
            }
        }
    }
}
