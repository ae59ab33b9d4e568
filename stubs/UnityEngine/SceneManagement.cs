// Stand-in for UnityEngine.SceneManagement: scenes by build index, loaded at the start of the next frame.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single,
        Additive
    }

    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        private static Scene _active = new Scene { name = string.Empty, buildIndex = -1 };
        private static Scene? _pending;

        /// <summary>The scenes in build order: the host names them.</summary>
        public static readonly List<string> BuildScenes = new List<string>();

        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene() => _active;

        public static void LoadScene(int sceneBuildIndex) =>
            _pending = new Scene { name = BuildScenes[sceneBuildIndex], buildIndex = sceneBuildIndex };

        public static void LoadScene(string sceneName)
        {
            int index = BuildScenes.IndexOf(sceneName);
            if (index < 0)
                Debug.LogError($"Scene '{sceneName}' couldn't be loaded because it has not been added to the build settings.");
            else
                LoadScene(index);
        }

        /// <summary>Drops every object that is not kept on load, makes the scene active and raises sceneLoaded.</summary>
        internal static void LoadPending()
        {
            if (_pending == null)
                return;
            Scene scene = _pending.Value;
            _pending = null;
            foreach (GameObject go in GameObject.all.Where(g => g.transform.parent == null && !g.keptOnLoad).ToList())
                Object.DestroyImmediate(go);
            _active = scene;
            sceneLoaded?.Invoke(scene, LoadSceneMode.Single);
        }

        internal static void Reset()
        {
            _active = new Scene { name = string.Empty, buildIndex = -1 };
            _pending = null;
            sceneLoaded = null;
            BuildScenes.Clear();
        }
    }
}
