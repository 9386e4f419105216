// Stand-in for the Unity engine: UI text, scene loading, and the empty U2D namespace.
using System;

namespace UnityEngine.UI
{
    /// <summary>Shown while enabled on an active object.</summary>
    public class Text : Behaviour
    {
        public string text { get; set; } = "";
    }
}

namespace UnityEngine.U2D
{
    // Hit.cs imports this namespace and uses nothing in it; a type keeps it in the assembly.
    internal static class Namespace
    {
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
        public int buildIndex;
    }

    public static class SceneManager
    {
        /// <summary>Host side: the scenes in the build, by build index.</summary>
        public static string[] scenesInBuild = new string[0];
        /// <summary>Host side: builds the objects a scene holds when it loads.</summary>
        public static event Action<Scene> sceneLoaded;

        private static Scene active = new Scene { buildIndex = -1 };
        private static int pending = -1;

        public static Scene GetActiveScene() => active;

        public static void LoadScene(string sceneName)
        {
            if (Array.IndexOf(scenesInBuild, sceneName) < 0)
                Debug.Log("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings");
            else
                LoadScene(Array.IndexOf(scenesInBuild, sceneName));
        }

        /// <summary>The load happens at the start of the next frame, as in Unity.</summary>
        public static void LoadScene(int sceneBuildIndex) { pending = sceneBuildIndex; }

        internal static void LoadPending()
        {
            if (pending < 0) return;
            foreach (GameObject go in Engine.objects.ToArray())
                if (!go.transform.root.gameObject.keptOnLoad) go.DestroyNow();
            Engine.Forget();
            active = new Scene { name = scenesInBuild[pending], buildIndex = pending };
            pending = -1;
            sceneLoaded?.Invoke(active);
        }
    }
}
