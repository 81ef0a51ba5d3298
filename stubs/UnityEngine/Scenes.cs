// Stand-in for Unity's engine (SceneManager, Resources): not Unity's code, written from the game's calls.
// Scenes and prefabs are built in code and registered with the host (Engine).
using System.IO;
using UnityEngine.SceneManagement;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        readonly string sceneName;
        readonly int index;
        internal Scene(string name, int index) { sceneName = name; this.index = index; }
        public string name { get { return sceneName; } }
    }

    public static class SceneManager
    {
        internal static Scene current = new Scene("", 0);
        public static Scene GetActiveScene() { return current; }
        /// <summary>Loads at the end of the frame: everything not kept with DontDestroyOnLoad goes, then the scene is built.</summary>
        public static void LoadScene(int sceneBuildIndex) { Engine.RequestScene(Engine.SceneName(sceneBuildIndex)); }
        public static void LoadScene(string sceneName) { Engine.RequestScene(sceneName); }
    }
}

namespace UnityEngine
{
    public class TextAsset : Object
    {
        readonly string content;
        public TextAsset(string text) { content = text; }
        public string text { get { return content; } }
        public byte[] bytes { get { return System.Text.Encoding.UTF8.GetBytes(content); } }
        /// <summary>The text itself (Dialouges reads the file through ToString).</summary>
        public override string ToString() { return content; }
    }

    public static class Resources
    {
        /// <summary>A prefab the host registered under this path, else a text file under Resources/ as a
        /// TextAsset, else a blank placeholder object named after the path (missing art).</summary>
        public static Object Load(string path)
        {
            Object registered = Engine.FindPrefab(path);
            if (registered != null) return registered;
            foreach (string ext in new[] { ".json", ".txt", ".bytes", ".csv", ".xml" })
            {
                string file = Path.Combine(System.AppContext.BaseDirectory, "Resources", path + ext);
                if (File.Exists(file)) { var t = new TextAsset(File.ReadAllText(file)); t.name = Path.GetFileName(path); return t; }
            }
            GameObject placeholder = Engine.Prefab(Path.GetFileName(path));
            return placeholder;
        }
        public static T Load<T>(string path) where T : Object { return Load(path) as T; }
    }
}
