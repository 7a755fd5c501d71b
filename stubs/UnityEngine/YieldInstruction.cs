// Stand-in for the engine's coroutine yields: YieldInstruction, WaitForSeconds (scaled time),
// WaitForSecondsRealtime, WaitForEndOfFrame, CustomYieldInstruction, AsyncOperation and Coroutine.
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

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        private readonly float until;

        public WaitForSecondsRealtime(float time)
        {
            until = Time.realtimeSinceStartup + time;
        }

        public override bool keepWaiting => Time.realtimeSinceStartup < until;
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }

        public object Current => null;

        public bool MoveNext() => keepWaiting;

        public void Reset()
        {
        }
    }

    public class AsyncOperation : YieldInstruction
    {
        /// <summary>
        /// isDone starts true and only internal code changes it, so a yielded operation resumes on
        /// the next frame. Unity reports whether the real operation has finished.
        /// </summary>
        public bool isDone { get; internal set; } = true;
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator routine;
        internal bool done;
        private Func<bool> ready = () => true;
        private int yieldFrame = -1;
        internal bool atEndOfFrame;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }

        internal bool IsReady(bool endOfFrame)
        {
            if (done || atEndOfFrame != endOfFrame)
            {
                return false;
            }
            return (endOfFrame || Time.frameCount > yieldFrame) && ready();
        }

        internal void Stop()
        {
            done = true;
            owner.coroutines.Remove(this);
        }

        internal void Advance()
        {
            bool moved;
            try
            {
                moved = routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                moved = false;
            }
            if (!moved)
            {
                Stop();
                return;
            }
            yieldFrame = Time.frameCount;
            atEndOfFrame = false;
            object y = routine.Current;
            switch (y)
            {
                case WaitForSeconds w:
                    float until = Time.time + w.seconds;
                    ready = () => Time.time >= until - 1e-5f;
                    break;
                case WaitForEndOfFrame _:
                    atEndOfFrame = true;
                    ready = () => true;
                    break;
                case Coroutine c:
                    ready = () => c.done;
                    break;
                case AsyncOperation op:
                    ready = () => op.isDone;
                    break;
                case CustomYieldInstruction cy:
                    ready = () => !cy.keepWaiting;
                    break;
                case IEnumerator nested:
                    Coroutine child = owner.StartCoroutine(nested);
                    ready = () => child.done;
                    break;
                default:
                    ready = () => true;
                    break;
            }
        }
    }
}
