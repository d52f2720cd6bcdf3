// Stand-in for the Unity engine: Application, level loading, quitting and the data folder.
using System;
using System.IO;

namespace UnityEngine
{
    public enum ThreadPriority
    {
        Low = 0,
        High = 4
    }

    public static class Application
    {
        // A folder of its own per process under the system temp dir; the host can point it elsewhere.
        internal static string _persistentDataPath = Path.Combine(Path.GetTempPath(), "unity-standin-" + Environment.ProcessId);

        public static event Action quitting;

        public static string loadedLevelName => Engine.LoadedLevelName;
        public static ThreadPriority backgroundLoadingPriority { get; set; }

        public static string persistentDataPath
        {
            get
            {
                Directory.CreateDirectory(_persistentDataPath);
                return _persistentDataPath;
            }
        }

        // Takes effect at the end of the frame (or when the next frame begins, if asked between frames).
        public static void LoadLevel(string name) { Engine.RequestLoad(name); }
        public static AsyncOperation LoadLevelAsync(string name) { return Engine.RequestLoadAsync(name); }

        public static void Quit()
        {
            if (quitting != null)
                quitting();
        }
    }
}
