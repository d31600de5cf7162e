// Stand-in for the Unity engine (coroutines and yield instructions): run by Host's frame loop.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Yield instructions are plain data that Coroutine.Step reads when a routine yields. Host's
    /// frame loop then polls Coroutine.Ready in an Update-time pass and an end-of-frame pass, and
    /// steps each routine whose wait is over.
    /// </summary>
    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_Seconds;

        public WaitForSeconds(float seconds)
        {
            m_Seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    /// <summary>
    /// This stub has no fixed-update step, so Step treats WaitForFixedUpdate like a null yield and
    /// resumes after the next Update. Unity resumes it after the next FixedUpdate.
    /// </summary>
    public sealed class WaitForFixedUpdate : YieldInstruction
    {
    }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }

        public object Current
        {
            get { return null; }
        }

        public bool MoveNext()
        {
            return keepWaiting;
        }

        public virtual void Reset()
        {
        }
    }

    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        private float m_WaitUntil = -1f;

        public WaitForSecondsRealtime(float time)
        {
            waitTime = time;
        }

        public float waitTime { get; set; }

        public override bool keepWaiting
        {
            get
            {
                if (m_WaitUntil < 0f) m_WaitUntil = Time.realtimeSinceStartup + waitTime;
                if (Time.realtimeSinceStartup < m_WaitUntil) return true;
                m_WaitUntil = -1f;
                return false;
            }
        }
    }

    public class AsyncOperation : YieldInstruction
    {
        /// <summary>
        /// This stub lacks Unity's public completed event, so nothing here ever sets this field and
        /// Finish runs no callback.
        /// </summary>
        private Action<AsyncOperation> m_Completed;

        internal AsyncOperation()
        {
        }

        public bool isDone { get; private set; }
        public float progress { get; private set; }
        public bool allowSceneActivation { get; set; } = true;

        internal void SetProgress(float p)
        {
            progress = p;
        }

        internal void Finish()
        {
            if (isDone) return;
            progress = 1f;
            isDone = true;
            var c = m_Completed;
            m_Completed = null;
            if (c != null) c(this);
        }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal enum Wait
        {
            None,
            NextFrame,
            Seconds,
            EndOfFrame,
            Routine,
            Operation
        }

        internal readonly MonoBehaviour Owner;
        internal readonly IEnumerator Root;
        internal readonly string MethodName;
        internal readonly Stack<IEnumerator> Stack = new Stack<IEnumerator>();
        internal Wait WaitKind;
        internal float WaitUntilTime;
        internal int WaitFrame;
        internal bool WaitSetAtEnd;
        internal Coroutine WaitRoutine;
        internal AsyncOperation WaitOperation;
        internal IEnumerator NestedNotYielded;
        internal bool Done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            Owner = owner;
            Root = routine;
            MethodName = methodName;
            Stack.Push(routine);
        }

        internal void Stop()
        {
            Done = true;
            Stack.Clear();
            Owner.m_Coroutines.Remove(this);
        }

        internal bool Ready(int frame, bool endOfFrame)
        {
            switch (WaitKind)
            {
                case Wait.NextFrame: return !endOfFrame && frame > WaitFrame;
                case Wait.Seconds: return !endOfFrame && frame > WaitFrame && Time.time >= WaitUntilTime;
                case Wait.EndOfFrame: return endOfFrame && !(WaitSetAtEnd && frame == WaitFrame);
                case Wait.Routine: return WaitRoutine.Done && !endOfFrame;
                case Wait.Operation: return WaitOperation.isDone && !endOfFrame;
                default: return false;
            }
        }

        // Runs the routine until its next yield, or to its end.
        internal void Step()
        {
            WaitKind = Wait.None;
            while (!Done && Stack.Count > 0)
            {
                var top = Stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    Stop();
                    return;
                }
                if (Done) return;
                if (!more)
                {
                    Stack.Pop();
                    // A yielded routine runs as a nested coroutine: one that ends without yielding resumes
                    // its caller on the next frame; one that ended after yielding resumes it at once.
                    if (top == NestedNotYielded)
                    {
                        NestedNotYielded = null;
                        WaitFrame = Time.frameCount;
                        WaitKind = Wait.NextFrame;
                        return;
                    }
                    continue;
                }
                NestedNotYielded = null;
                var y = top.Current;
                WaitFrame = Time.frameCount;
                WaitSetAtEnd = Host.InEndOfFrame;
                if (y == null)
                {
                    WaitKind = Wait.NextFrame;
                    return;
                }
                var seconds = y as WaitForSeconds;
                if (seconds != null)
                {
                    WaitKind = Wait.Seconds;
                    WaitUntilTime = Time.time + seconds.m_Seconds;
                    return;
                }
                if (y is WaitForEndOfFrame)
                {
                    WaitKind = Wait.EndOfFrame;
                    return;
                }
                if (y is WaitForFixedUpdate)
                {
                    WaitKind = Wait.NextFrame;
                    return;
                }
                var routine = y as Coroutine;
                if (routine != null)
                {
                    if (routine.Done) continue;
                    WaitKind = Wait.Routine;
                    WaitRoutine = routine;
                    return;
                }
                var op = y as AsyncOperation;
                if (op != null)
                {
                    if (op.isDone) continue;
                    WaitKind = Wait.Operation;
                    WaitOperation = op;
                    return;
                }
                var nested = y as IEnumerator;
                if (nested != null)
                {
                    Stack.Push(nested);
                    NestedNotYielded = nested;
                    continue;
                }
                WaitKind = Wait.NextFrame;
                return;
            }
            if (!Done)
            {
                Done = true;
                Owner.m_Coroutines.Remove(this);
            }
        }
    }
}
