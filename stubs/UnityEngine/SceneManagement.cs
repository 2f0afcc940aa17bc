// Stand-in for the Unity engine's scene loading (UnityEngine.SceneManagement): loading a scene records
// its build index and removes every object not kept by DontDestroyOnLoad. The new scene's objects are
// the host's to make.
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        internal static Scene activeScene;

        public static Scene GetActiveScene() => activeScene;

        public static void LoadScene(int sceneBuildIndex)
        {
            activeScene = new Scene { buildIndex = sceneBuildIndex };
            foreach (var g in GameObject.all.Where(g => g.transform.parent == null && !g.kept).ToList()) Object.Destroy(g);
        }
    }
}
