// Stand-in for Unity's message dispatch: engine messages (Awake, Update...), SendMessage and Invoke
// find methods by name through reflection (any access level, inherited too), cached per type.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Messages
    {
        private static readonly Dictionary<(Type, string, int), MethodInfo> s_Cache = new Dictionary<(Type, string, int), MethodInfo>();
        private static readonly Dictionary<(Type, string), MethodInfo[]> s_AllCache = new Dictionary<(Type, string), MethodInfo[]>();

        private const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        // The most derived instance method with that name and parameter count (-1: any count).
        internal static MethodInfo FindMethod(Type type, string name, int paramCount)
        {
            var key = (type, name, paramCount);
            lock (s_Cache)
            {
                if (s_Cache.TryGetValue(key, out MethodInfo cached)) return cached;
                MethodInfo found = null;
                foreach (MethodInfo m in AllMethods(type, name))
                    if (paramCount < 0 || m.GetParameters().Length == paramCount) { found = m; break; }
                s_Cache[key] = found;
                return found;
            }
        }

        private static MethodInfo[] AllMethods(Type type, string name)
        {
            var key = (type, name);
            lock (s_AllCache)
            {
                if (s_AllCache.TryGetValue(key, out MethodInfo[] all)) return all;
                var list = new List<MethodInfo>();
                for (Type t = type; t != null && t != typeof(Object); t = t.BaseType)
                    foreach (MethodInfo m in t.GetMethods(Flags))
                        if (m.Name == name && !m.IsGenericMethodDefinition) list.Add(m);
                all = list.ToArray();
                s_AllCache[key] = all;
                return all;
            }
        }

        // Calls an engine message (no value or one argument); exceptions are logged, the frame goes on.
        internal static object Call(Component c, string name, params object[] args)
        {
            MethodInfo m = FindMethod(c.GetType(), name, args.Length);
            if (m == null) return null;
            try
            {
                return m.Invoke(c, args);
            }
            catch (TargetInvocationException e)
            {
                EngineHost.Report(e.InnerException ?? e);
            }
            catch (Exception e)
            {
                EngineHost.Report(e);
            }
            return null;
        }

        internal static bool Has(Component c, string name, int paramCount) => FindMethod(c.GetType(), name, paramCount) != null;

        // SendMessage: every MonoBehaviour of an active object that has the method gets the call.
        internal static void Send(GameObject go, string methodName, object value, bool hasValue, SendMessageOptions options)
        {
            bool received = false;
            if (go.activeInHierarchy)
            {
                foreach (Component c in go.m_Components.ToArray())
                {
                    if (!(c is MonoBehaviour) || !c.IsAlive) continue;
                    MethodInfo target = null;
                    object[] args = null;
                    foreach (MethodInfo m in AllMethods(c.GetType(), methodName))
                    {
                        ParameterInfo[] ps = m.GetParameters();
                        if (ps.Length == 1 && hasValue && TryArg(value, ps[0].ParameterType, out object arg))
                        {
                            target = m; args = new[] { arg }; break;
                        }
                        if (ps.Length == 0 && target == null) { target = m; args = new object[0]; }
                    }
                    if (target == null) continue;
                    received = true;
                    try
                    {
                        target.Invoke(c, args);
                    }
                    catch (TargetInvocationException e)
                    {
                        EngineHost.Report(e.InnerException ?? e);
                    }
                }
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        private static bool TryArg(object value, Type type, out object arg)
        {
            arg = value;
            if (value == null) return !type.IsValueType || Nullable.GetUnderlyingType(type) != null;
            if (type.IsInstanceOfType(value)) return true;
            if (value is IConvertible && (type.IsPrimitive || type == typeof(decimal)))
            {
                try { arg = Convert.ChangeType(value, type); return true; } catch (Exception) { }
            }
            return false;
        }
    }
}
