// Stands in for UnityEngine.SceneManagement: SceneManager and Scene. A scene is whatever the builder the start
// registered under its name creates; loading one first destroys every root object not kept by DontDestroyOnLoad.
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        internal Scene(string name) { this.name = name; }
        public string name { get; }
    }

    public static class SceneManager
    {
        // STAND-IN CONTROL SURFACE (not Unity API): the start registers one builder per scene name here.
        public static readonly Dictionary<string, System.Action> SceneBuilders = new Dictionary<string, System.Action>();
        static string activeScene = string.Empty;

        public static Scene GetActiveScene() => new Scene(activeScene);

        public static void LoadScene(string sceneName)
        {
            if (!Has(sceneName)) return;
            Load(sceneName);
        }

        // Loads over the next frames: progress 0.9 while waiting for allowSceneActivation, then the scene is
        // switched, progress is 1 and isDone is true.
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            if (!Has(sceneName)) return null;
            var op = new AsyncOperation();
            System.Action step = null;
            step = () =>
            {
                op.SetProgress(0.9f);
                if (!op.allowSceneActivation) return;
                StandIn.Engine.Tick -= step;
                Load(sceneName);
                op.SetProgress(1f);
                op.SetDone();
            };
            StandIn.Engine.Tick += step;
            return op;
        }

        static bool Has(string sceneName)
        {
            if (sceneName != null && SceneBuilders.ContainsKey(sceneName)) return true;
            Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings");
            return false;
        }

        static void Load(string sceneName)
        {
            StandIn.Engine.UnloadScene();
            activeScene = sceneName;
            SceneBuilders[sceneName]();
        }
    }
}
