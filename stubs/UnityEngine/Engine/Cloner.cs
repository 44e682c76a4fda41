// Stand-in for Unity's Instantiate: clones a GameObject tree with its components. Component fields are
// copied as Unity's serializer would (public fields without [NonSerialized], [SerializeField] fields;
// every field of the engine's own types); references to objects inside the copied tree, also inside
// arrays and lists, are pointed at the clones. Other assets come back as shallow copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class Cloner
    {
        private const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        private static readonly Dictionary<Type, FieldInfo[]> s_Fields = new Dictionary<Type, FieldInfo[]>();
        private static readonly Assembly s_Engine = typeof(Object).Assembly;

        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            var comp = original as Component;
            if (comp != null) original = comp.gameObject;
            if (original is GameObject go)
            {
                var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
                Transform src = go.transform;
                GameObject clone = CreateTree(go, map);
                foreach (var pair in map)
                    if (pair.Key is Component c && !(c is Transform)) CopyFields(c, (Component)pair.Value, map);
                    else if (pair.Key is Transform t) CopyFields(t, (Transform)pair.Value, map);
                Transform ct = clone.m_Transform;
                ct.m_LocalPosition = position ?? src.position;
                ct.m_LocalRotation = rotation ?? src.rotation;
                ct.m_LocalScale = src.m_LocalScale;
                clone.name = go.name + "(Clone)";
                RegisterTree(clone);
                Scene.SyncTree(clone);
                return comp != null ? map[comp] : clone;
            }
            // A non-GameObject asset (TextAsset, Sprite...): a copy of its fields.
            Object copy = original.ShallowCopy();
            copy.name = original.name + "(Clone)";
            return copy;
        }

        // Builds the clone objects (not yet in the scene) and maps every original to its clone.
        private static GameObject CreateTree(GameObject go, Dictionary<Object, Object> map)
        {
            var clone = new GameObject(go.name, false) { m_ActiveSelf = go.m_ActiveSelf };
            if (go.m_Transform.GetType() != typeof(Transform))
            {
                var t = (Transform)Activator.CreateInstance(go.m_Transform.GetType(), true);
                t.m_GameObject = clone;
                clone.m_Components[0] = t;
                clone.m_Transform = t;
            }
            map[go] = clone;
            map[go.m_Transform] = clone.m_Transform;
            foreach (Component c in go.m_Components)
            {
                if (c is Transform || !c.IsAlive) continue;
                var cc = (Component)Activator.CreateInstance(c.GetType(), true);
                cc.m_GameObject = clone;
                if (c is Behaviour b) ((Behaviour)cc).m_Enabled = b.m_Enabled;
                clone.m_Components.Add(cc);
                map[c] = cc;
            }
            foreach (Transform child in go.m_Transform.m_Children)
            {
                if (child.m_GameObject.m_Destroyed) continue;
                GameObject cchild = CreateTree(child.m_GameObject, map);
                cchild.m_Transform.m_Parent = clone.m_Transform;
                clone.m_Transform.m_Children.Add(cchild.m_Transform);
                cchild.m_Transform.m_LocalPosition = child.m_LocalPosition;
                cchild.m_Transform.m_LocalRotation = child.m_LocalRotation;
                cchild.m_Transform.m_LocalScale = child.m_LocalScale;
            }
            return clone;
        }

        private static void RegisterTree(GameObject go)
        {
            go.m_InScene = true;
            Scene.Register(go);
            foreach (Transform child in go.m_Transform.m_Children) RegisterTree(child.m_GameObject);
        }

        // Fields copied for a type: all of the engine's own types' fields below the core classes,
        // and for game scripts the ones Unity serializes.
        private static FieldInfo[] SerializedFields(Type type)
        {
            lock (s_Fields)
            {
                if (s_Fields.TryGetValue(type, out FieldInfo[] cached)) return cached;
                var list = new List<FieldInfo>();
                for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
                {
                    if (t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) ||
                        t == typeof(MonoBehaviour) || t == typeof(Transform) || t == typeof(GameObject)) continue;
                    foreach (FieldInfo f in t.GetFields(Flags))
                    {
                        if (f.IsLiteral || f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
                        if (typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                        if (t.Assembly != s_Engine && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                        list.Add(f);
                    }
                }
                FieldInfo[] result = list.ToArray();
                s_Fields[type] = result;
                return result;
            }
        }

        private static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in SerializedFields(src.GetType()))
            {
                if (!IsCopied(f.FieldType)) continue;
                f.SetValue(dst, CopyValue(f.GetValue(src), map, 0));
            }
        }

        // Types Unity serializes; the engine's own classes are copied whole.
        private static bool IsCopied(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal)) return true;
            if (typeof(Object).IsAssignableFrom(t)) return true;
            if (typeof(Delegate).IsAssignableFrom(t)) return false;
            // An array of arrays passes this check whenever its innermost element type does, and
            // the next line does the same for a list of lists, so both get copied; Unity's
            // serializer does not serialize nested arrays or lists.
            if (t.IsArray) return t.GetArrayRank() == 1 && IsCopied(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsCopied(t.GetGenericArguments()[0]);
            if (t.Assembly == s_Engine) return true;
            if (t.Assembly == typeof(object).Assembly || t.IsAbstract || t.IsInterface || t.IsGenericType) return false;
            return t.IsDefined(typeof(SerializableAttribute), false);
        }

        private static object CopyValue(object v, Dictionary<Object, Object> map, int depth)
        {
            // A null value stays null in the clone, even where the field or element has a
            // serializable class type. Outside [SerializeReference], Unity's serializer puts a new
            // default instance there instead.
            if (v == null || depth > 16) return v;
            if (v is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
            Type t = v.GetType();
            if (t.IsPrimitive || t.IsEnum || v is string || v is decimal) return v;
            if (v is Delegate) return null;
            if (v is Array arr)
            {
                var copy = Array.CreateInstance(t.GetElementType(), arr.Length);
                for (int i = 0; i < arr.Length; i++) copy.SetValue(CopyValue(arr.GetValue(i), map, depth + 1), i);
                return copy;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(t);
                foreach (object item in (IList)v)
                    if (!(item is Delegate)) list.Add(CopyValue(item, map, depth + 1));
                return list;
            }
            if (t.IsValueType && t.Assembly == s_Engine) return v;
            // A serializable class or struct: a new instance with its serialized fields copied.
            object dst;
            try
            {
                dst = t.IsValueType ? RuntimeHelpers.GetUninitializedObject(t) : Activator.CreateInstance(t, true);
            }
            catch (MissingMethodException)
            {
                dst = RuntimeHelpers.GetUninitializedObject(t);
            }
            foreach (FieldInfo f in SerializedFields(t))
            {
                if (!IsCopied(f.FieldType)) continue;
                f.SetValue(dst, CopyValue(f.GetValue(v), map, depth + 1));
            }
            return dst;
        }
    }
}
