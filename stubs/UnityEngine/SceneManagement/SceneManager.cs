// Stand-in for UnityEngine.SceneManagement (the engine can't be had here). No scene is written: loading a scene makes an
// empty scene of that name and raises sceneLoaded, where the host (stubs/Player) builds its objects; a single-mode load
// destroys the root objects not kept by DontDestroyOnLoad.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single = 0,
        Additive = 1
    }

    public struct Scene : IEquatable<Scene>
    {
        readonly int m_Handle;

        internal Scene(int handle) { m_Handle = handle; }

        public int handle { get { return m_Handle; } }

        public string name { get { SceneManager.SceneData d = SceneManager.Data(m_Handle); return d == null ? null : d.Name; } }

        public int buildIndex { get { SceneManager.SceneData d = SceneManager.Data(m_Handle); return d == null ? -1 : d.BuildIndex; } }

        public GameObject[] GetRootGameObjects()
        {
            List<GameObject> roots = new List<GameObject>();
            foreach (GameObject go in Lifecycle.LiveGameObjects())
                if ((object)go.transform.parent == null && go.m_SceneHandle == m_Handle) roots.Add(go);
            return roots.ToArray();
        }

        public bool Equals(Scene other) { return m_Handle == other.m_Handle; }
        public override bool Equals(object other) { return other is Scene s && Equals(s); }
        public override int GetHashCode() { return m_Handle; }
        public static bool operator ==(Scene lhs, Scene rhs) { return lhs.m_Handle == rhs.m_Handle; }
        public static bool operator !=(Scene lhs, Scene rhs) { return lhs.m_Handle != rhs.m_Handle; }
    }

    public static class SceneManager
    {
        internal sealed class SceneData
        {
            public int Handle;
            public string Name;
            public int BuildIndex;
            public bool Loaded;
        }

        internal const int DontDestroyOnLoadHandle = -1;

        static readonly List<SceneData> s_Scenes = new List<SceneData>();
        static readonly SceneData s_DontDestroy = new SceneData { Handle = DontDestroyOnLoadHandle, Name = "DontDestroyOnLoad", BuildIndex = -1, Loaded = true };
        static int s_NextHandle = 1;
        static int s_Active;

        /// <summary>The scene names in build order; index 0 is the boot scene the start makes. Settable by the host.</summary>
        public static List<string> BuildScenes { get; } = new List<string> { "Boot" };

        static SceneManager()
        {
            s_Active = NewScene(BuildScenes[0]).Handle;
        }

        internal static int ActiveHandle { get { return s_Active; } }

        /// <summary>Raised once a loaded scene is made; cleared with the rest of the world by EngineLoop.Reset.</summary>
        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        internal static SceneData Data(int handle)
        {
            if (handle == DontDestroyOnLoadHandle) return s_DontDestroy;
            foreach (SceneData d in s_Scenes)
                if (d.Handle == handle) return d;
            return null;
        }

        static SceneData NewScene(string name)
        {
            // A name missing from the build list is added and loads, with a new build index. Unity
            // logs an error instead and loads nothing for a scene that isn't in the build
            // settings.
            int index = BuildScenes.IndexOf(name);
            if (index < 0)
            {
                BuildScenes.Add(name);
                index = BuildScenes.Count - 1;
            }
            SceneData d = new SceneData { Handle = s_NextHandle++, Name = name, BuildIndex = index, Loaded = true };
            s_Scenes.Add(d);
            return d;
        }

        internal static void Reset()
        {
            sceneLoaded = null;
            s_Scenes.Clear();
            s_Active = NewScene(BuildScenes[0]).Handle;
        }

        /// <summary>
        /// An index past the list is padded with made-up names, so it always loads here. Unity
        /// refuses a build index that isn't in the build settings.
        /// </summary>
        static string NameOf(int buildIndex)
        {
            if (buildIndex < 0) throw new ArgumentException("SceneManager.LoadScene: build index " + buildIndex + " is out of range");
            while (BuildScenes.Count <= buildIndex) BuildScenes.Add("Scene" + BuildScenes.Count);
            return BuildScenes[buildIndex];
        }

        public static Scene GetActiveScene() { return new Scene(s_Active); }

        public static bool SetActiveScene(Scene scene)
        {
            SceneData d = Data(scene.handle);
            if (d == null || !d.Loaded || d.Handle == DontDestroyOnLoadHandle) return false;
            s_Active = d.Handle;
            return true;
        }

        public static Scene GetSceneByName(string name)
        {
            foreach (SceneData d in s_Scenes)
                if (d.Name == name) return new Scene(d.Handle);
            return new Scene(0);
        }

        public static void LoadScene(string sceneName) { LoadScene(sceneName, LoadSceneMode.Single); }

        public static void LoadScene(int sceneBuildIndex) { LoadScene(NameOf(sceneBuildIndex), LoadSceneMode.Single); }

        /// <summary>As in Unity, the scene loads in the next frame.</summary>
        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            LoadSceneAsync(sceneName, mode);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName) { return LoadSceneAsync(sceneName, LoadSceneMode.Single); }

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) { return LoadSceneAsync(NameOf(sceneBuildIndex), LoadSceneMode.Single); }

        /// <summary>Finishes in a later frame, once allowSceneActivation is true.</summary>
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            AsyncOperation op = new AsyncOperation();
            op.m_OnActivate = () => Load(sceneName, mode);
            EngineLoop.AddOperation(op);
            return op;
        }

        public static AsyncOperation UnloadSceneAsync(string sceneName) { return UnloadSceneAsync(GetSceneByName(sceneName)); }

        public static AsyncOperation UnloadSceneAsync(Scene scene)
        {
            SceneData d = Data(scene.handle);
            if (d == null || !d.Loaded || d.Handle == DontDestroyOnLoadHandle || s_Scenes.Count <= 1)
            {
                if (d == null) throw new ArgumentException("Scene to unload is invalid");
                return null;
            }
            AsyncOperation op = new AsyncOperation();
            op.m_OnActivate = () => Unload(d);
            EngineLoop.AddOperation(op);
            return op;
        }

        static void Load(string sceneName, LoadSceneMode mode)
        {
            if (mode == LoadSceneMode.Single)
            {
                foreach (SceneData old in s_Scenes.ToArray()) Unload(old, true);
            }
            SceneData d = NewScene(sceneName);
            if (mode == LoadSceneMode.Single) s_Active = d.Handle;
            if (sceneLoaded != null) sceneLoaded(new Scene(d.Handle), mode);
        }

        /// <summary>Moves a root object into another loaded scene.</summary>
        public static void MoveGameObjectToScene(GameObject go, Scene scene)
        {
            // Nothing is checked here: a child object, a scene that isn't loaded or an invalid
            // handle are all taken as given. Unity refuses these with an error.
            go.m_SceneHandle = scene.handle;
        }

        static void Unload(SceneData d, bool forSingleLoad = false)
        {
            Scene scene = new Scene(d.Handle);
            foreach (GameObject root in scene.GetRootGameObjects()) Object.DestroyImmediate(root);
            d.Loaded = false;
            s_Scenes.Remove(d);
            if (!forSingleLoad && s_Active == d.Handle && s_Scenes.Count > 0) s_Active = s_Scenes[0].Handle;
        }
    }
}
