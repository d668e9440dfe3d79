// Stands in for Unity's scene management: scenes are names; loading one gives an empty scene.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene : IEquatable<Scene>
    {
        internal int handle;
        internal string sceneName;
        public string name => sceneName;
        public string path => sceneName == null ? "" : "Assets/Scenes/" + sceneName + ".unity";
        /// <summary>
        /// The build index is always -1 here, even for loaded scenes.
        /// </summary>
        public int buildIndex => -1;
        public bool isLoaded => SceneManager.IsLoaded(handle);
        public int rootCount => GetRootGameObjects().Length;
        public bool IsValid() => handle != 0;
        public GameObject[] GetRootGameObjects()
        {
            var h = handle;
            return Engine.Roots().Where(g => SceneManager.SceneOf(g).handle == h).ToArray();
        }
        public void GetRootGameObjects(List<GameObject> roots) { roots.Clear(); roots.AddRange(GetRootGameObjects()); }
        public static bool operator ==(Scene a, Scene b) => a.handle == b.handle;
        public static bool operator !=(Scene a, Scene b) => a.handle != b.handle;
        public bool Equals(Scene o) => handle == o.handle;
        public override bool Equals(object o) => o is Scene s && Equals(s);
        public override int GetHashCode() => handle;
    }

    public static class SceneManager
    {
        private static int nextHandle = 1;
        private static readonly List<Scene> loaded = new List<Scene>();
        private static Scene active;
        private static readonly Scene dontDestroyScene = new Scene { handle = -1, sceneName = "DontDestroyOnLoad" };

        public static event Action<Scene, LoadSceneMode> sceneLoaded;
        public static event Action<Scene> sceneUnloaded;
        public static event Action<Scene, Scene> activeSceneChanged;
        public static int sceneCount => Loaded().Count;
        /// <summary>
        /// This is fixed at 1, whatever scenes the game has.
        /// </summary>
        public static int sceneCountInBuildSettings => 1;

        private static List<Scene> Loaded()
        {
            if (loaded.Count == 0)
            {
                // The first scene appears on the first query and is always named Main, regardless
                // of which scene the game would start in.
                active = new Scene { handle = nextHandle++, sceneName = "Main" };
                loaded.Add(active);
            }
            return loaded;
        }

        internal static bool IsLoaded(int handle) => handle == -1 || Loaded().Any(s => s.handle == handle);
        internal static Scene SceneOf(GameObject go)
        {
            var root = go.transform.root.gameObject;
            if (root.dontDestroy) return dontDestroyScene;
            if (root.sceneHandle == 0 || !IsLoaded(root.sceneHandle)) root.sceneHandle = GetActiveScene().handle;
            return Loaded().FirstOrDefault(s => s.handle == root.sceneHandle);
        }
        internal static void ResetScenes() => loaded.Clear();

        public static Scene GetActiveScene() { Loaded(); return active; }
        public static bool SetActiveScene(Scene scene)
        {
            if (!Loaded().Contains(scene)) return false;
            var old = active;
            active = scene;
            activeSceneChanged?.Invoke(old, scene);
            return true;
        }
        public static Scene GetSceneAt(int index) => Loaded()[index];
        public static Scene GetSceneByName(string name) => Loaded().FirstOrDefault(s => s.name == name);

        public static void LoadScene(string sceneName) => LoadScene(sceneName, LoadSceneMode.Single);
        /// <summary>
        /// A build index only becomes the name Scene plus that number; no build settings list is
        /// consulted.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex) => LoadScene("Scene" + sceneBuildIndex, LoadSceneMode.Single);
        public static void LoadScene(string sceneName, LoadSceneMode mode) => Engine.AtNextFrame(() => DoLoad(sceneName, mode));
        public static AsyncOperation LoadSceneAsync(string sceneName) => LoadSceneAsync(sceneName, LoadSceneMode.Single);
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) => LoadSceneAsync("Scene" + sceneBuildIndex, LoadSceneMode.Single);
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            var op = new AsyncOperation();
            void Attempt()
            {
                if (!op.allowSceneActivation) { op.prog = 0.9f; Engine.AtNextFrame(Attempt); return; }
                DoLoad(sceneName, mode);
                op.Complete();
            }
            Engine.AtNextFrame(Attempt);
            return op;
        }

        internal static Scene DoLoad(string sceneName, LoadSceneMode mode)
        {
            Loaded();
            var scene = new Scene { handle = nextHandle++, sceneName = sceneName };
            if (mode == LoadSceneMode.Single)
            {
                foreach (var root in Engine.Roots().ToArray())
                    if (!root.dontDestroy) Object.DestroyImmediate(root);
                foreach (var old in loaded.ToArray()) sceneUnloaded?.Invoke(old);
                loaded.Clear();
            }
            loaded.Add(scene);
            if (mode == LoadSceneMode.Single)
            {
                var old = active;
                active = scene;
                activeSceneChanged?.Invoke(old, scene);
                Time.LevelLoaded();
            }
            sceneLoaded?.Invoke(scene, mode);
            return scene;
        }

        public static AsyncOperation UnloadSceneAsync(string sceneName) => UnloadSceneAsync(GetSceneByName(sceneName));
        public static AsyncOperation UnloadSceneAsync(Scene scene)
        {
            var op = new AsyncOperation();
            Engine.AtNextFrame(() =>
            {
                foreach (var root in scene.GetRootGameObjects()) Object.DestroyImmediate(root);
                loaded.Remove(scene);
                // Unlike Unity, which refuses to unload the last loaded scene, this removes it,
                // and Loaded then makes a new Main scene.
                if (active == scene) active = Loaded()[0];
                sceneUnloaded?.Invoke(scene);
                op.Complete();
            });
            return op;
        }
    }
}
