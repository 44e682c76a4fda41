// Stand-in for Unity's MonoBehaviour.Invoke scheduler (scaled time), run once a frame after coroutines.
using System.Collections.Generic;

namespace UnityEngine
{
    internal static class Invokes
    {
        private sealed class Entry
        {
            internal MonoBehaviour Owner;
            internal string Method;
            internal double Due;
        }

        private static readonly List<Entry> s_Pending = new List<Entry>();

        internal static void Add(MonoBehaviour owner, string methodName, float time)
        {
            if (Messages.FindMethod(owner.GetType(), methodName, 0) == null)
            {
                Debug.LogError("Trying to Invoke method: " + owner.GetType().Name + "." + methodName + " couldn't be called.");
                return;
            }
            s_Pending.Add(new Entry { Owner = owner, Method = methodName, Due = Time.s_Time + time });
        }

        internal static void Cancel(MonoBehaviour owner) => s_Pending.RemoveAll(e => ReferenceEquals(e.Owner, owner));

        internal static void StepFrame()
        {
            foreach (Entry e in s_Pending.ToArray())
            {
                if (!s_Pending.Contains(e)) continue;
                if (!Object.Alive(e.Owner)) { s_Pending.Remove(e); continue; }
                if (Time.s_Time < e.Due - 1e-6) continue;
                s_Pending.Remove(e);
                Messages.Call(e.Owner, e.Method);
            }
        }

        internal static void Clear() => s_Pending.Clear();
    }
}
