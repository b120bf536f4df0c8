// Stand-in for the Unity engine's UI text and scene loading.
namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static System.Action<string> build;
        internal static string next;
        // The scene is replaced when the next frame begins, by build's fresh copy of it.
        public static void LoadScene(string sceneName) => next = sceneName;
    }
}
