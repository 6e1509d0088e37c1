// Stand-in for Unity's Resources: Load reads Resources/<name>.* beside Assembly-CSharp.dll as a TextAsset; FindObjectsOfTypeAll lists every live object.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Load reads only text assets; any other requested type gives null, unlike Unity, which also
    /// loads prefabs, textures and audio.
    /// </summary>
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        public static Object Load(string path, Type systemTypeInstance)
        {
            if (!systemTypeInstance.IsAssignableFrom(typeof(TextAsset))) return null;
            string dir = AppContext.BaseDirectory;
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
                if (a.GetName().Name == "Assembly-CSharp" && a.Location != "") dir = Path.GetDirectoryName(a.Location);
            string full = Path.Combine(dir, "Resources", path);
            string folder = Path.GetDirectoryName(full);
            if (!Directory.Exists(folder)) return null;
            foreach (string f in Directory.GetFiles(folder, Path.GetFileName(full) + ".*"))
                return new TextAsset(File.ReadAllText(f)) { name = Path.GetFileName(path) };
            return null;
        }

        public static T[] FindObjectsOfTypeAll<T>() where T : Object
        {
            List<T> list = new List<T>();
            foreach (Object o in EngineHost.FindAll(typeof(T), true)) list.Add((T)o);
            return list.ToArray();
        }
    }
}
