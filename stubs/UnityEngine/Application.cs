// Stands in for Unity's Application: player settings the host sets, the persistent data folder, OpenURL and Quit as output lines.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        public static string identifier { get; set; } = "";
        public static string version { get; set; } = "";

        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path)) path = Path.Combine(AppContext.BaseDirectory, "persistent");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static void OpenURL(string url) => EngineHost.Log("OpenURL: " + url);
        public static void Quit() => EngineHost.Log("Application.Quit");
    }
}
