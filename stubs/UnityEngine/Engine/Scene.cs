// Stand-in for Unity's scene and object lifecycle: the list of scene objects, Awake/OnEnable/OnDisable
// as objects and components become active or inactive, Start/Update/LateUpdate passes, deferred and
// immediate destruction (OnDisable, OnDestroy), and the 2D trigger check.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    internal static class Scene
    {
        // Every GameObject in the scene (roots and children), in creation order.
        internal static readonly List<GameObject> Objects = new List<GameObject>();
        private static readonly List<(Object obj, double due)> s_PendingDestroy = new List<(Object, double)>();
        internal static bool s_InEndOfFrame;

        internal static void Register(GameObject go) => Objects.Add(go);

        // Components of the scene's objects, in object creation order (a snapshot).
        internal static List<Component> AllComponents()
        {
            var list = new List<Component>();
            foreach (GameObject go in Objects) list.AddRange(go.m_Components);
            return list;
        }

        internal static List<Object> FindAll(Type type, bool firstOnly)
        {
            var list = new List<Object>();
            // Asking for Object gives only the active GameObjects here. Unity's
            // FindObjectsOfType(typeof(Object)) also returns components and every other loaded
            // object.
            if (type == typeof(GameObject) || type == typeof(Object))
            {
                foreach (GameObject go in Objects)
                    if (go.activeInHierarchy) { list.Add(go); if (firstOnly) return list; }
                return list;
            }
            foreach (GameObject go in Objects)
            {
                if (!go.activeInHierarchy) continue;
                foreach (Component c in go.m_Components)
                    if (type.IsInstanceOfType(c) && c.IsAlive) { list.Add(c); if (firstOnly) return list; }
            }
            return list;
        }

        // ---- activation ----

        // Brings one component's Awake/OnEnable/OnDisable state in line with its object and enabled flag.
        internal static void SyncComponent(Component c)
        {
            GameObject go = c.m_GameObject;
            if (!c.IsAlive || !go.m_InScene) return;
            if (go.activeInHierarchy && !c.m_Awoken)
            {
                c.m_Awoken = true;
                Messages.Call(c, "Awake");
            }
            bool shouldRun = c.IsAlive && go.activeInHierarchy && c.IsEnabled;
            if (shouldRun && !c.m_EnableCalled)
            {
                c.m_EnableCalled = true;
                Messages.Call(c, "OnEnable");
            }
            else if (!shouldRun && c.m_EnableCalled)
            {
                c.m_EnableCalled = false;
                Messages.Call(c, "OnDisable");
            }
            if (c is MonoBehaviour mb && (!c.IsAlive || !go.activeInHierarchy)) Coroutines.StopAll(mb);
        }

        // After SetActive or a parent change: every object of the subtree, parents first.
        internal static void SyncTree(GameObject go)
        {
            if (!go.m_InScene || go.m_Destroyed) return;
            foreach (Component c in go.m_Components.ToArray()) SyncComponent(c);
            foreach (Transform child in go.m_Transform.m_Children.ToArray()) SyncTree(child.m_GameObject);
        }

        // ---- frame passes ----

        private static bool Runs(Component c) =>
            c.IsAlive && c.IsEnabled && c.m_GameObject.activeInHierarchy;

        internal static void StartPass()
        {
            for (int round = 0; round < 100; round++)
            {
                bool any = false;
                foreach (Component c in AllComponents())
                {
                    if (c.m_Started || !Runs(c) || !c.m_Awoken) continue;
                    c.m_Started = true;
                    any = true;
                    object r = Messages.Call(c, "Start");
                    if (r is System.Collections.IEnumerator e && c is MonoBehaviour mb) mb.StartCoroutine(e);
                }
                if (!any) return;
            }
        }

        internal static void UpdatePass(string message)
        {
            foreach (Component c in AllComponents())
                if (c.m_Started && Runs(c)) Messages.Call(c, message);
        }

        // ---- destruction ----

        internal static void ScheduleDestroy(Object obj, float t)
        {
            foreach (var p in s_PendingDestroy) if (ReferenceEquals(p.obj, obj)) return;
            s_PendingDestroy.Add((obj, Time.s_Time + Math.Max(0f, t)));
        }

        internal static void DestroyPass()
        {
            for (int round = 0; round < 100 && s_PendingDestroy.Count > 0; round++)
            {
                var due = s_PendingDestroy.FindAll(p => Time.s_Time >= p.due - 1e-6);
                if (due.Count == 0) return;
                s_PendingDestroy.RemoveAll(p => Time.s_Time >= p.due - 1e-6);
                foreach (var p in due) DestroyNow(p.obj);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (!Object.Alive(obj)) return;
            if (obj is GameObject go)
            {
                go.m_Transform.m_Parent?.m_Children.Remove(go.m_Transform);
                go.m_Transform.m_Parent = null;
                DestroyTree(go);
            }
            else if (obj is Transform)
            {
                Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
            }
            else if (obj is Component c)
            {
                if (c.m_EnableCalled) { c.m_EnableCalled = false; Messages.Call(c, "OnDisable"); }
                if (c.m_Awoken) Messages.Call(c, "OnDestroy");
                Release(c);
                c.m_GameObject.m_Components.Remove(c);
            }
            else obj.m_Destroyed = true;
        }

        private static void DestroyTree(GameObject go)
        {
            Component[] comps = go.m_Components.ToArray();
            foreach (Component c in comps)
                if (c.m_EnableCalled) { c.m_EnableCalled = false; Messages.Call(c, "OnDisable"); }
            foreach (Component c in comps)
                if (c.m_Awoken && !c.m_Destroyed) Messages.Call(c, "OnDestroy");
            foreach (Transform child in go.m_Transform.m_Children.ToArray()) DestroyTree(child.m_GameObject);
            foreach (Component c in comps) Release(c);
            go.m_Destroyed = true;
            Objects.Remove(go);
        }

        private static void Release(Component c)
        {
            c.m_Destroyed = true;
            if (c is MonoBehaviour mb)
            {
                Coroutines.StopAll(mb);
                Invokes.Cancel(mb);
            }
        }

        // Destroys every scene object at once (LoadLevel, EngineHost.Reset).
        internal static void Clear()
        {
            foreach (GameObject go in Objects.ToArray())
                if (!go.m_Destroyed && go.m_Transform.m_Parent == null) DestroyNow(go);
            foreach (GameObject go in Objects.ToArray()) if (!go.m_Destroyed) DestroyNow(go);
            Objects.Clear();
            s_PendingDestroy.Clear();
            s_Touching.Clear();
        }

        // ---- 2D triggers ----

        private static readonly HashSet<(BoxCollider2D, BoxCollider2D)> s_Touching = new HashSet<(BoxCollider2D, BoxCollider2D)>();

        internal static List<BoxCollider2D> LiveColliders()
        {
            var list = new List<BoxCollider2D>();
            foreach (GameObject go in Objects)
            {
                if (!go.activeInHierarchy) continue;
                foreach (Component c in go.m_Components)
                    if (c is BoxCollider2D b && b.IsAlive && b.enabled) list.Add(b);
            }
            return list;
        }

        // Sends OnTriggerEnter2D to both objects when two boxes first overlap (once until they separate).
        internal static void TriggerPass()
        {
            // Any two overlapping boxes on different objects fire here, with no check for a
            // trigger flag, a Rigidbody2D or layers. Unity sends OnTriggerEnter2D only when one
            // collider is a trigger and at least one object has a Rigidbody2D.
            List<BoxCollider2D> cols = LiveColliders();
            var now = new HashSet<(BoxCollider2D, BoxCollider2D)>();
            var entered = new List<(BoxCollider2D, BoxCollider2D)>();
            for (int i = 0; i < cols.Count; i++)
            {
                for (int j = i + 1; j < cols.Count; j++)
                {
                    BoxCollider2D a = cols[i], b = cols[j];
                    if (ReferenceEquals(a.m_GameObject, b.m_GameObject) || !a.Overlaps(b)) continue;
                    var key = a.GetInstanceID() < b.GetInstanceID() ? (a, b) : (b, a);
                    now.Add(key);
                    if (!s_Touching.Contains(key)) entered.Add(key);
                }
            }
            s_Touching.Clear();
            s_Touching.UnionWith(now);
            foreach (var (a, b) in entered)
            {
                SendTrigger(a.m_GameObject, b);
                SendTrigger(b.m_GameObject, a);
            }
        }

        // Unity sends collision messages to disabled behaviours too.
        private static void SendTrigger(GameObject go, Collider2D other)
        {
            if (go.m_Destroyed || !go.activeInHierarchy) return;
            foreach (Component c in go.m_Components.ToArray())
                if (c.IsAlive && c.m_Awoken) Messages.Call(c, "OnTriggerEnter2D", other);
        }
    }
}
