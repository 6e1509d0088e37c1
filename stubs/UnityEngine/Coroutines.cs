// Stand-in for Unity's coroutine types: YieldInstruction, Coroutine (the running routine), WaitForSeconds, CustomYieldInstruction.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public virtual void Reset() { }
    }

    /// <summary>
    /// Unity's Coroutine exposes no members and the engine drives it. Here it runs itself, keeping
    /// a stack of nested enumerators, the value it last yielded, and the step and time it waits
    /// for.
    /// </summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly string methodName;
        internal bool done;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        object wait;
        double until;
        int frame;

        internal Coroutine(MonoBehaviour owner, IEnumerator root, string methodName)
        {
            this.owner = owner;
            this.methodName = methodName;
            stack.Push(root);
        }

        internal void Run()
        {
            while (!done && stack.Count > 0)
            {
                IEnumerator e = stack.Peek();
                bool more;
                try { more = e.MoveNext(); }
                catch (Exception ex) { Fail(ex, e); return; }
                if (done) return;
                if (!more) { stack.Pop(); continue; }
                object y = e.Current;
                if (y is IEnumerator sub && !(y is CustomYieldInstruction)) { stack.Push(sub); continue; }
                wait = y;
                frame = EngineHost.stepNo;
                if (y is WaitForSeconds w) until = Time.now + w.seconds;
                return;
            }
            done = true;
        }

        internal bool Ready()
        {
            if (wait is Coroutine c) return c.done;
            if (EngineHost.stepNo <= frame) return false;
            if (wait is WaitForSeconds) return Time.now + 1e-5 >= until;
            if (wait is AsyncOperation op) return op.isDone;
            if (wait is CustomYieldInstruction cy)
            {
                try { return !cy.keepWaiting; }
                catch (Exception ex) { Fail(ex, stack.Peek()); return false; }
            }
            return true;
        }

        void Fail(Exception ex, IEnumerator e)
        {
            string n = e.GetType().Name;
            int a = n.IndexOf('<'), b = n.IndexOf('>');
            EngineHost.LogException(ex, owner.GetType().Name, a >= 0 && b > a ? n.Substring(a + 1, b - a - 1) : n);
            done = true;
        }
    }
}
