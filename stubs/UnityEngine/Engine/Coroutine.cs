// Stand-in for Unity: YieldInstruction, Coroutine, WaitForSeconds (scaled time), WaitForEndOfFrame,
// and the coroutine scheduler the frame loop steps once a frame after Update.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal enum Wait { NextFrame, Seconds, EndOfFrame, Routine }

        internal MonoBehaviour m_Owner;
        internal readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        internal bool m_Finished;
        internal bool m_Stopped;
        internal Wait m_Wait;
        internal int m_YieldFrame;
        internal double m_Until;
        internal Coroutine m_Awaited;

        internal Coroutine() { }
    }

    internal static class Coroutines
    {
        internal static readonly List<Coroutine> Running = new List<Coroutine>();

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            if (!Object.Alive(owner) || !owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" +
                               (ReferenceEquals(owner, null) || owner.gameObject == null ? "" : owner.name) + "' is inactive!");
                return null;
            }
            if (routine == null)
            {
                Debug.LogError("routine is null");
                return null;
            }
            var co = new Coroutine { m_Owner = owner };
            co.m_Stack.Push(routine);
            Running.Add(co);
            Step(co);
            return co;
        }

        internal static void StopAll(MonoBehaviour owner)
        {
            foreach (Coroutine co in Running.ToArray())
                if (ReferenceEquals(co.m_Owner, owner)) End(co, true);
        }

        private static void End(Coroutine co, bool stopped)
        {
            if (stopped) co.m_Stopped = true; else co.m_Finished = true;
            co.m_Stack.Clear();
            Running.Remove(co);
            if (stopped) return;
            // A coroutine waiting for this one goes on at once.
            foreach (Coroutine waiter in Running.ToArray())
                if (waiter.m_Wait == Coroutine.Wait.Routine && ReferenceEquals(waiter.m_Awaited, co) && Usable(waiter)) Step(waiter);
        }

        // Runs the coroutine up to its next yield and records what it waits for.
        private static void Step(Coroutine co)
        {
            bool pushedThisStep = false;
            while (true)
            {
                if (co.m_Stack.Count == 0) { End(co, false); return; }
                IEnumerator top = co.m_Stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    EngineHost.Report(e);
                    End(co, false);
                    return;
                }
                if (co.m_Stopped || co.m_Finished) return;
                if (!moved)
                {
                    co.m_Stack.Pop();
                    if (co.m_Stack.Count == 0) { End(co, false); return; }
                    if (pushedThisStep) { WaitNextFrame(co); return; }
                    continue;
                }
                // Any yielded value not matched below, null and any other YieldInstruction
                // included, resumes after the next frame's Update. Unity gives WaitForFixedUpdate
                // its own resume point after FixedUpdate, and this scheduler has no case for it.
                object y = top.Current;
                co.m_YieldFrame = Time.s_FrameCount;
                if (y is WaitForSeconds w)
                {
                    co.m_Wait = Coroutine.Wait.Seconds;
                    co.m_Until = Time.s_Time + w.m_Seconds;
                }
                else if (y is WaitForEndOfFrame)
                {
                    co.m_Wait = Coroutine.Wait.EndOfFrame;
                    if (Scene.s_InEndOfFrame) co.m_YieldFrame = Time.s_FrameCount + 1;
                }
                else if (y is Coroutine awaited && !awaited.m_Finished)
                {
                    co.m_Wait = Coroutine.Wait.Routine;
                    co.m_Awaited = awaited;
                }
                else if (y is IEnumerator nested)
                {
                    co.m_Stack.Push(nested);
                    pushedThisStep = true;
                    continue;
                }
                else co.m_Wait = Coroutine.Wait.NextFrame;
                return;
            }
        }

        private static void WaitNextFrame(Coroutine co)
        {
            co.m_Wait = Coroutine.Wait.NextFrame;
            co.m_YieldFrame = Time.s_FrameCount;
        }

        private static bool Usable(Coroutine co)
        {
            if (co.m_Finished || co.m_Stopped) return false;
            if (!Object.Alive(co.m_Owner) || !co.m_Owner.gameObject.activeInHierarchy)
            {
                End(co, true);
                return false;
            }
            return true;
        }

        // After Update: resumes coroutines waiting for the next frame, for time, or for another coroutine.
        internal static void StepFrame()
        {
            foreach (Coroutine co in Running.ToArray())
            {
                if (!Usable(co)) continue;
                bool resume = false;
                switch (co.m_Wait)
                {
                    case Coroutine.Wait.NextFrame:
                        resume = Time.s_FrameCount > co.m_YieldFrame;
                        break;
                    case Coroutine.Wait.Seconds:
                        resume = Time.s_FrameCount > co.m_YieldFrame && Time.s_Time >= co.m_Until - 1e-6;
                        break;
                    case Coroutine.Wait.Routine:
                        resume = co.m_Awaited.m_Finished;
                        break;
                }
                if (resume) Step(co);
            }
        }

        // After LateUpdate: resumes coroutines waiting for the end of this frame.
        internal static void StepEndOfFrame()
        {
            foreach (Coroutine co in Running.ToArray())
            {
                if (!Usable(co)) continue;
                if (co.m_Wait == Coroutine.Wait.EndOfFrame && co.m_YieldFrame <= Time.s_FrameCount) Step(co);
            }
        }

        internal static void Clear() => Running.Clear();
    }
}
