// Stand-in for Unity's UnityEngine.SceneManagement: the scene list of the build settings, and loading a scene at the
// end of the frame. Engine scenes are not written: the host builds a scene's objects when sceneLoaded is raised.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single
    }

    public struct Scene
    {
        public int buildIndex { get; internal set; }
        public string name { get; internal set; }
        public bool isLoaded { get; internal set; }
    }

    public static class SceneManager
    {
        static List<string> scenes = new List<string>();
        static Scene active = new Scene { buildIndex = -1 };
        static int pending = -1;
        static AsyncOperation loading;
        // Raised once the scene is the active one; the host builds its objects here
        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        // The host's build settings: the scenes by index
        public static void SetBuildScenes(params string[] names) => scenes = names.ToList();

        internal static void Reset()
        {
            active = new Scene { buildIndex = -1 };
            pending = -1;
            loading = null;
            sceneLoaded = null;
        }

        public static Scene GetActiveScene() => active;
        public static void LoadScene(int sceneBuildIndex) => pending = sceneBuildIndex;
        public static void LoadScene(string sceneName) => pending = scenes.Contains(sceneName) ? scenes.IndexOf(sceneName) : scenes.Count;

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            pending = -1;
            loading = new AsyncOperation();
            loadingIndex = sceneBuildIndex;
            return loading;
        }

        static int loadingIndex;

        // A loading scene takes a few frames; a scene whose load was asked for becomes active at the end of the frame
        internal static void EndOfFrame()
        {
            if (loading != null)
            {
                loading.progress = Math.Min(0.9f, loading.progress + 0.3f);
                if (loading.progress >= 0.9f) pending = loadingIndex;
            }
            if (pending < 0) return;
            if (pending >= scenes.Count)
            {
                Debug.LogError("Scene " + pending + " couldn't be loaded: it is not in the build settings");
                pending = -1;
                return;
            }
            int index = pending;
            pending = -1;
            active.isLoaded = false;
            foreach (GameObject g in Engine.objects.Where(g => g.transform.parent == null && !g.keepOnLoad).ToList()) Engine.Remove(g);
            active = new Scene { buildIndex = index, name = scenes[index], isLoaded = true };
            Engine.Build(() => sceneLoaded?.Invoke(active, LoadSceneMode.Single));
            if (loading != null)
            {
                loading.progress = 1f;
                loading.isDone = true;
                loading = null;
            }
        }
    }
}
