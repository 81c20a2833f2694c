// Stand-in for Unity's scene manager. Engine scenes are not part of this repository: every scene
// loads empty. Single mode destroys every root object not kept by DontDestroyOnLoad; Additive keeps
// them.
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        internal static readonly List<Scene> loaded = new List<Scene>();
        static Scene active;

        public static Scene GetActiveScene() { return active; }

        public static void LoadScene(string sceneName) { LoadScene(sceneName, LoadSceneMode.Single); }
        public static void LoadScene(int sceneBuildIndex) { LoadScene(sceneBuildIndex, LoadSceneMode.Single); }
        public static void LoadScene(string sceneName, LoadSceneMode mode) { Load(new Scene { name = sceneName, buildIndex = -1 }, mode); }
        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode) { Load(new Scene { buildIndex = sceneBuildIndex }, mode); }

        static void Load(Scene scene, LoadSceneMode mode)
        {
            if (mode == LoadSceneMode.Single)
            {
                foreach (GameObject root in Player.Roots)
                {
                    if (!root.keepOnLoad)
                    {
                        Object.Destroy(root);
                    }
                }
                loaded.Clear();
                active = scene;
            }
            loaded.Add(scene);
        }

        // The objects made before the first scene belong to it, so loading it destroys nothing.
        internal static void LoadFirstScene()
        {
            active = new Scene { buildIndex = 0 };
            loaded.Insert(0, active);
        }

        internal static void Reset()
        {
            loaded.Clear();
            active = new Scene { buildIndex = -1 };
        }
    }
}
