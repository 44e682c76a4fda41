// Stand-in for Unity: UnityEngine.Object — name, Unity's null rule (a destroyed object == null),
// Destroy (deferred to the end of the frame), DestroyImmediate, Instantiate, FindObjectOfType.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        private static int s_NextId;
        private int m_InstanceID = --s_NextId;
        private string m_Name = "";
        internal bool m_Destroyed;

        public string name
        {
            get => GetName();
            set => SetName(value);
        }

        internal virtual string GetName() => m_Name;
        internal virtual void SetName(string value) => m_Name = value ?? "";

        public int GetInstanceID() => m_InstanceID;

        internal Object ShallowCopy()
        {
            var copy = (Object)MemberwiseClone();
            copy.m_InstanceID = --s_NextId;
            return copy;
        }

        internal virtual bool IsAlive => !m_Destroyed;

        internal static bool Alive(Object o) => !ReferenceEquals(o, null) && o.IsAlive;

        public static implicit operator bool(Object exists) => Alive(exists);

        public static bool operator ==(Object x, Object y)
        {
            bool xNull = ReferenceEquals(x, null), yNull = ReferenceEquals(y, null);
            if (xNull && yNull) return true;
            if (yNull) return !x.IsAlive;
            if (xNull) return !y.IsAlive;
            return ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y) => !(x == y);

        public override bool Equals(object other)
        {
            if (other is Object o) return this == o;
            return other == null && !IsAlive;
        }

        public override int GetHashCode() => m_InstanceID;

        public override string ToString() => name + " (" + GetType().FullName + ")";

        // ---- lifetime ----

        public static void Destroy(Object obj) => Destroy(obj, 0f);

        public static void Destroy(Object obj, float t)
        {
            if (!Alive(obj)) return;
            Scene.ScheduleDestroy(obj, t);
        }

        public static void DestroyImmediate(Object obj) => DestroyImmediate(obj, false);

        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets)
        {
            // The allowDestroyingAssets flag is ignored in this stub, so any live object is
            // destroyed. Unity refuses to destroy an asset unless that flag is true.
            if (!Alive(obj)) return;
            Scene.DestroyNow(obj);
        }

        // ---- cloning ----

        public static Object Instantiate(Object original)
        {
            if (ReferenceEquals(original, null)) throw new ArgumentException("The Object you want to instantiate is null.");
            return Cloner.Clone(original, null, null);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            if (ReferenceEquals(original, null)) throw new ArgumentException("The Object you want to instantiate is null.");
            return Cloner.Clone(original, position, rotation);
        }

        public static T Instantiate<T>(T original) where T : Object => (T)Instantiate((Object)original);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object =>
            (T)Instantiate((Object)original, position, rotation);

        // ---- finding (live components on active scene objects) ----

        public static Object FindObjectOfType(Type type)
        {
            foreach (Object o in Scene.FindAll(type, true)) return o;
            return null;
        }

        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));

        public static Object[] FindObjectsOfType(Type type) => Scene.FindAll(type, false).ToArray();

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<Object> all = Scene.FindAll(typeof(T), false);
            var result = new T[all.Count];
            for (int i = 0; i < all.Count; i++) result[i] = (T)all[i];
            return result;
        }
    }
}
