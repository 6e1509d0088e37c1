// Stands in for Unity's PlayerPrefs: kept in memory, loaded from and saved to <persistentDataPath>/playerprefs.txt.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Only int values are kept, and lines of other types are skipped on load, unlike Unity's
    /// PlayerPrefs, which also stores floats and strings.
    /// </summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, int> prefs;

        static string FilePath => Path.Combine(Application.persistentDataPath, "playerprefs.txt");

        static Dictionary<string, int> Prefs
        {
            get
            {
                if (prefs != null) return prefs;
                prefs = new Dictionary<string, int>();
                if (File.Exists(FilePath))
                    foreach (string line in File.ReadAllLines(FilePath))
                    {
                        string[] p = line.Split('\t', 3);
                        if (p.Length == 3 && p[1] == "int") prefs[p[0]] = int.Parse(p[2], CultureInfo.InvariantCulture);
                    }
                return prefs;
            }
        }

        internal static void Reload() => prefs = null;

        public static int GetInt(string key, int defaultValue = 0) => Prefs.TryGetValue(key, out int v) ? v : defaultValue;
        public static void SetInt(string key, int value) => Prefs[key] = value;
        public static bool HasKey(string key) => Prefs.ContainsKey(key);

        public static void Save()
        {
            File.WriteAllLines(FilePath, Prefs.Select(kv => kv.Key + "\tint\t" + kv.Value.ToString(CultureInfo.InvariantCulture)));
        }
    }
}
