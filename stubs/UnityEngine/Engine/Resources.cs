// Stand-in for Unity: UnityEngine.Resources.Load. A file Resources/<path>.<ext> beside the program is a
// data file and comes back as a TextAsset. Prefabs and art are not part of this project: a path with no
// file gives a blank placeholder of the asked type named after its last part (a TextAsset: null).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class Resources
    {
        private static readonly Dictionary<(string, Type), Object> s_Cache = new Dictionary<(string, Type), Object>();

        public static Object Load(string path) => Load(path, typeof(Object));

        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;

        public static Object Load(string path, Type systemTypeInstance)
        {
            if (path == null) return null;
            Type type = systemTypeInstance ?? typeof(Object);
            if (s_Cache.TryGetValue((path, type), out Object cached) && cached) return cached;
            Object asset = Create(path, type);
            if (asset != null) s_Cache[(path, type)] = asset;
            return asset;
        }

        private static Object Create(string path, Type type)
        {
            string name = path.Substring(path.LastIndexOf('/') + 1);
            if (type == typeof(Object) || type == typeof(TextAsset))
            {
                string file = FindFile(path);
                if (file != null)
                {
                    string text = File.ReadAllText(file, new UTF8Encoding(false));
                    if (text.Length > 0 && text[0] == '\uFEFF') text = text.Substring(1);
                    return new TextAsset(text) { name = Path.GetFileNameWithoutExtension(file) };
                }
                if (type == typeof(TextAsset)) return null;
            }
            if (type == typeof(Object) || type == typeof(GameObject)) return new GameObject(name, false);
            if (type == typeof(Sprite)) return Sprite.Blank(name);
            if (type == typeof(Texture) || type == typeof(Texture2D)) return new Texture2D(4, 4) { name = name };
            if (typeof(Object).IsAssignableFrom(type) && !type.IsAbstract && type.GetConstructor(Type.EmptyTypes) != null)
            {
                var o = (Object)Activator.CreateInstance(type);
                o.name = name;
                return o;
            }
            return null;
        }

        private static string FindFile(string path)
        {
            string full = Path.Combine(AppContext.BaseDirectory, "Resources", path.Replace('/', Path.DirectorySeparatorChar));
            string dir = Path.GetDirectoryName(full);
            if (!Directory.Exists(dir)) return null;
            foreach (string f in Directory.GetFiles(dir, Path.GetFileName(full) + ".*"))
                if (!f.EndsWith(".meta", StringComparison.OrdinalIgnoreCase)) return f;
            return null;
        }

        internal static void ClearCache() => s_Cache.Clear();
    }
}
