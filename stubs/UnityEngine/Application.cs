// Stand-in for the Unity engine: Application and SceneManager (scene loads run the builder the host registered).
using System;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Application
    {
        public static int targetFrameRate = -1;

        // The folder the player writes to: $GAME_DATA_DIR, or .crimecity under the user's home.
        internal static string DataRoot
        {
            get
            {
                string dir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
                if (string.IsNullOrEmpty(dir))
                    dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".crimecity");
                return dir;
            }
        }

        public static string persistentDataPath
        {
            get
            {
                string dir = Path.Combine(DataRoot, "data");
                Directory.CreateDirectory(dir);
                return dir;
            }
        }

        // The build index: scenes are numbered in the order the host registered them.
        public static int loadedLevel { get { return World.builders.Keys.ToList().IndexOf(World.sceneName); } }

        public static void LoadLevel(string name) { World.RequestLoad(name); }

        public static void LoadLevel(int index) { World.RequestLoad(World.builders.Keys.ElementAt(index)); }

        public static AsyncOperation LoadLevelAsync(string name) { return World.RequestLoad(name); }

        public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        internal string sceneName;
        public string name { get { return sceneName; } }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() { return new Scene { sceneName = World.sceneName }; }

        public static void LoadScene(string sceneName) { World.RequestLoad(SceneName(sceneName)); }

        public static AsyncOperation LoadSceneAsync(string sceneName) { return World.RequestLoad(SceneName(sceneName)); }

        // A scene named by its path ("Assets/Scenes/Bank.unity") loads under its file name, as in the engine.
        static string SceneName(string path) { return System.IO.Path.GetFileNameWithoutExtension(path); }
    }
}
