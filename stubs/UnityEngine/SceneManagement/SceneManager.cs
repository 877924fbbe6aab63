// Stand-in for Unity's UnityEngine.SceneManagement (no Unity here): scenes are builders registered with EngineLoop.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        internal static Scene s_Active = new Scene(-1, "");

        public static void LoadScene(int sceneBuildIndex) => EngineLoop.RequestScene(sceneBuildIndex);

        public static void LoadScene(string sceneName)
        {
            int index = EngineLoop.SceneIndex(sceneName);
            // An unknown scene name is ignored silently here, while Unity logs an error.
            if (index >= 0) EngineLoop.RequestScene(index);
        }

        public static Scene GetActiveScene() => s_Active;
    }

    public struct Scene
    {
        public int buildIndex { get; }
        public string name { get; }

        internal Scene(int buildIndex, string name) { this.buildIndex = buildIndex; this.name = name; }
    }
}
