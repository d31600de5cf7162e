// Stand-in for the Unity engine (UnityEngine.SceneManagement): scenes are lists of root objects; loading runs over
// frames and builds what the host registered under the scene's name (Host.RegisterScene); a name with nothing registered loads empty.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    internal sealed class SceneData
    {
        private static int s_NextHandle;
        internal readonly int handle = ++s_NextHandle;
        internal string name;
        internal bool isLoaded;
        internal readonly List<GameObject> roots = new List<GameObject>();
    }

    public enum LoadSceneMode
    {
        Single,
        Additive
    }

    public struct Scene
    {
        private readonly SceneData m_Data;

        internal Scene(SceneData data)
        {
            m_Data = data;
        }

        internal SceneData Data
        {
            get { return m_Data; }
        }

        public int handle
        {
            get { return m_Data != null ? m_Data.handle : 0; }
        }

        public string name
        {
            get { return m_Data != null ? m_Data.name : null; }
        }

        public bool isLoaded
        {
            get { return m_Data != null && m_Data.isLoaded; }
        }

        public bool IsValid()
        {
            return m_Data != null;
        }

        public GameObject[] GetRootGameObjects()
        {
            if (m_Data == null) throw new ArgumentException("The scene is invalid.");
            return m_Data.roots.ToArray();
        }

        public static bool operator ==(Scene lhs, Scene rhs)
        {
            return lhs.handle == rhs.handle;
        }

        public static bool operator !=(Scene lhs, Scene rhs)
        {
            return lhs.handle != rhs.handle;
        }

        public override bool Equals(object other)
        {
            return other is Scene && (Scene)other == this;
        }

        public override int GetHashCode()
        {
            return handle;
        }
    }

    public static class SceneManager
    {
        private static readonly List<SceneData> s_Scenes = new List<SceneData>();
        private static SceneData s_Active;
        private static SceneData s_DontDestroy;
        private static SceneData s_Loading;

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;
        public static event UnityAction<Scene> sceneUnloaded;

        internal static SceneData DontDestroyScene
        {
            get { return s_DontDestroy ?? (s_DontDestroy = new SceneData { name = "DontDestroyOnLoad", isLoaded = true }); }
        }

        internal static SceneData TargetScene
        {
            get { return s_Loading ?? GetActiveScene().Data; }
        }

        internal static IEnumerable<SceneData> AllScenes()
        {
            return s_DontDestroy == null ? s_Scenes.ToList() : s_Scenes.Concat(new[] { s_DontDestroy }).ToList();
        }

        internal static void ResetScenes()
        {
            s_Scenes.Clear();
            s_Active = s_DontDestroy = s_Loading = null;
        }

        public static int sceneCount
        {
            get { return s_Scenes.Count; }
        }

        public static Scene GetSceneAt(int index)
        {
            return new Scene(s_Scenes[index]);
        }

        public static Scene GetActiveScene()
        {
            if (s_Active == null)
            {
                s_Active = new SceneData { name = "Untitled", isLoaded = true };
                s_Scenes.Add(s_Active);
            }
            return new Scene(s_Active);
        }

        public static bool SetActiveScene(Scene scene)
        {
            if (!scene.isLoaded) throw new ArgumentException("SceneManager.SetActiveScene failed; the scene is not loaded and therefore cannot be set active.");
            s_Active = scene.Data;
            return true;
        }

        public static Scene GetSceneByName(string name)
        {
            return new Scene(s_Scenes.FirstOrDefault(s => s.name == name));
        }

        public static void MoveGameObjectToScene(GameObject go, Scene scene)
        {
            go.MoveToScene(scene.Data);
        }

        internal static Scene LoadScene(string sceneName, LoadSceneMode mode, bool makeActive)
        {
            if (mode == LoadSceneMode.Single)
            {
                foreach (var s in s_Scenes.ToList()) Unload(s);
                makeActive = true;
            }
            var data = new SceneData { name = sceneName };
            s_Scenes.Add(data);
            if (makeActive || s_Active == null || (s_Active.name == "Untitled" && s_Active.roots.Count == 0)) s_Active = data;
            var build = Host.SceneBuilder(sceneName);
            s_Loading = data;
            using (Host.Defer())
            {
                try
                {
                    // A name with nothing registered still yields a loaded, empty scene and raises
                    // sceneLoaded; Unity logs an error that the scene is not in the build settings
                    // and loads nothing.
                    if (build != null) build();
                }
                catch (Exception e)
                {
                    // A scene whose content fails to build fails to load: the error is logged and no scene is left.
                    Debug.LogException(e);
                    foreach (var root in data.roots.ToList()) Host.DestroyNow(root);
                    s_Scenes.Remove(data);
                    if (s_Active == data) s_Active = s_Scenes.FirstOrDefault();
                    return new Scene();
                }
                finally
                {
                    s_Loading = null;
                }
            }
            data.isLoaded = true;
            foreach (var root in data.roots.ToList()) Host.Activate(root);
            var loaded = sceneLoaded;
            if (loaded != null) loaded(new Scene(data), mode);
            return new Scene(data);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            var op = new AsyncOperation();
            int frames = 0;
            Action step = null;
            step = () =>
            {
                frames++;
                // Loading always takes at least three frames here, with progress 0.3, 0.6, then
                // 0.9, and only then waits for allowSceneActivation; in Unity the time depends on
                // the scene's content.
                op.SetProgress(Mathf.Min(0.9f, 0.3f * frames));
                if (frames < 3 || !op.allowSceneActivation) return;
                Host.OnFrame -= step;
                LoadScene(sceneName, mode, false);
                op.Finish();
            };
            Host.OnFrame += step;
            return op;
        }

        public static AsyncOperation UnloadSceneAsync(string sceneName)
        {
            return UnloadSceneAsync(GetSceneByName(sceneName));
        }

        public static AsyncOperation UnloadSceneAsync(Scene scene)
        {
            // Nothing here stops the last loaded scene from being unloaded; Unity refuses that,
            // logs a message and returns null.
            if (!scene.IsValid() || !scene.isLoaded) return null;
            var op = new AsyncOperation();
            var data = scene.Data;
            data.isLoaded = false;
            Action step = null;
            step = () =>
            {
                Host.OnFrame -= step;
                Unload(data);
                op.Finish();
            };
            Host.OnFrame += step;
            return op;
        }

        private static void Unload(SceneData data)
        {
            foreach (var root in data.roots.ToList()) Host.DestroyNow(root);
            s_Scenes.Remove(data);
            data.isLoaded = false;
            if (s_Active == data) s_Active = s_Scenes.FirstOrDefault();
            var unloaded = sceneUnloaded;
            if (unloaded != null) unloaded(new Scene(data));
        }
    }
}
