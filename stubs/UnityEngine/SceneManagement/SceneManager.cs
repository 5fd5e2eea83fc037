// Stand-in for the Unity engine: UnityEngine.SceneManagement. LoadSceneAsync(name) runs the scene builder that the
// host registered for that name (scene data is not written); UnloadScene destroys that scene's root objects.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public static class SceneManager
    {
        static readonly Dictionary<string, Action> _builders = new Dictionary<string, Action>();
        static readonly List<string> _loaded = new List<string>();

        /// <summary>Host side: the builder that creates a scene's GameObjects and components.</summary>
        public static void Register(string sceneName, Action builder) { _builders[sceneName] = builder; }

        internal static void ResetLoaded() { _loaded.Clear(); }

        static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            if (mode == LoadSceneMode.Single)
                foreach (var loaded in _loaded.ToArray()) UnloadScene(loaded);
            Build(sceneName);
        }

        // The scene is built at the end of the next frame's coroutine pass, as Unity activates a scene a frame later.
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            var op = new AsyncOperation();
            Runtime.Schedule(Time.time, () =>
            {
                LoadScene(sceneName, mode);
                op.progress = 1f;
                op.isDone = true;
            });
            return op;
        }

        static void Build(string sceneName)
        {
            if (!_builders.TryGetValue(sceneName, out var builder))
                throw new ArgumentException("Scene '" + sceneName + "' couldn't be loaded: no builder is registered for it.");
            var previous = Runtime.CurrentScene;
            Runtime.CurrentScene = sceneName;
            var before = new HashSet<GameObject>(Runtime.RootObjects(sceneName));
            try { builder(); }
            finally { Runtime.CurrentScene = previous; }
            _loaded.Add(sceneName);
            foreach (var root in Runtime.RootObjects(sceneName))
                if (!before.Contains(root)) root.Awaken();
        }

        public static bool UnloadScene(string sceneName)
        {
            if (!_loaded.Remove(sceneName)) return false;
            foreach (var root in Runtime.RootObjects(sceneName)) Object.Destroy(root);
            return true;
        }
    }
}
