/*
 * Tracks one screen scene through its life: additive async load, preload with its controller
 * deactivated, disposal and reload. The _isLoading and _isUnloading flags turn away overlapping
 * operations, and the coroutines run on the ScreenManager passed in. After a scene loads,
 * SetupScreen finds or creates the BaseScreenController on a root object and calls
 * InitializeScreen. OnScreenLoadResultSignal is dispatched after load and preload attempts and
 * after a reload that finds a new instance, so listeners can read IsLoaded, LoadError and
 * ScreenController.
 */
using Assets.ExternalAssets.DorlaVia.EditorUtils.EditorAtributes;
using System.Collections;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Assets.ExternalAssets.DorlaVia.View.Screen
{
    [System.Serializable]
    public class ScreenDetail
    {
        public string ScreenName;
        public ScreenPreloadType PreloadSetting;
        /// <summary>
        /// Null whenever no scene instance is held, both before loading and while unloading.
        /// </summary>
        [System.NonSerialized]
        public Scene? LoadedScene;

        [SerializeField]
        [DisableInInspector]
        private bool _isLoaded;
        public bool IsLoading { get { return _isLoading; } }
        [SerializeField]
        [DisableInInspector]
        private bool _isLoading;
        public bool IsUnloading { get { return _isUnloading; } }
        [SerializeField]
        [DisableInInspector]
        private bool _isUnloading;
        public bool LoadError { get { return _loadError; } }
        [SerializeField]
        [DisableInInspector]
        private bool _loadError;
        public bool IsLoaded { get { return _isLoaded; } }

        private AsyncOperation _loadOperation;
        private AsyncOperation _unloadOperation;

        /// <summary>
        /// Reports the running operation's progress. With no operation it reports 1 once loaded and
        /// 0 otherwise, and UnloadProgress mirrors this.
        /// </summary>
        public float LoadProgress
        {
            get
            {
                if (_loadOperation != null)
                    return _loadOperation.progress;
                else
                    return IsLoaded ? 1 : 0;
            }
        }
        public float UnloadProgress
        {
            get
            {
                if (_unloadOperation != null)
                    return _unloadOperation.progress;
                else
                    return IsLoaded ? 0 : 1;
            }
        }

        private GameObject[] _rootGameObjects;
        private BaseScreenController _screenController;
        public BaseScreenController ScreenController { get { return _screenController; } }

        /*
         * Events
         */
        private Signal<ScreenDetail> _onScreenLoadResultSignal = new Signal<ScreenDetail>();
        public Signal<ScreenDetail> OnScreenLoadResultSignal { get { return _onScreenLoadResultSignal; } }

        /// <summary>
        /// The name given to the controller object created when a scene has none.
        /// </summary>
        const string ScreenControllerGameObjName = "ScreenController";

        public ScreenDetail(string screenName, ScreenPreloadType preloadSetting)
        {
            ScreenName = screenName;
            PreloadSetting = preloadSetting;
        }

        /// <summary>
        /// Repeats load attempts until one sets IsLoaded or one ends in LoadError, and dispatches
        /// the signal after each attempt, failed ones included.
        /// </summary>
        public IEnumerator LoadScreen()
        {
            while (!IsLoaded)
            {
                yield return DoLoadScreen(ScreenName);
                if (LoadedScene != null)
                    _isLoaded = true;

                OnScreenLoadResultSignal.Dispatch(this);
                if (LoadError)
                    yield break;
            }
        }

        /// <summary>
        /// Returns true only when the scene is already loaded. Otherwise it starts a load, unless
        /// one is running, and returns false, so callers poll or listen for the signal.
        /// </summary>
        public bool LoadScreen(ScreenManager screenManager)
        {
            if (IsLoaded)
                return true;

            if (!IsLoading)
                screenManager.StartCoroutine(LoadScreen());

            return false;
        }

        /*
         * Preload refers to loading the scene, but disabling the ScreenController before calling DoLoadScreen
         */
        public void PreloadScene(ScreenManager screenManager)
        {
            screenManager.StartCoroutine(PreloadScene());
        }

        /// <summary>
        /// Makes a single attempt. On success the controller is deactivated before IsLoaded becomes
        /// true, so the deactivation settings hide the scene until it is opened.
        /// </summary>
        public IEnumerator PreloadScene()
        {
            yield return DoLoadScreen(ScreenName);
            if (LoadedScene != null)
            {
                _screenController.SetActivated(false);
                _isLoaded = true;
            }

            OnScreenLoadResultSignal.Dispatch(this);
        }

        /// <summary>
        /// Unity's active scene receives new GameObjects by default. Returns false when no scene is
        /// held.
        /// </summary>
        public bool SetAsActiveScreen()
        {
            if (LoadedScene == null)
                return false;

            SceneManager.SetActiveScene(LoadedScene.Value);
            return true;
        }

        /// <summary>
        /// Refuses to start while a load or unload is in progress, waits for the additive load,
        /// then resolves the scene by name. On failure it clears the state and skips setup. On
        /// success SetupScreen clears _isLoading. _isLoaded is never set here; the callers set it.
        /// </summary>
        private IEnumerator DoLoadScreen(string sceneName)
        {
            if (_isLoading)
            {
                Debug.LogErrorFormat("ScreenDetail: Couldn't load scene [{0}] because scene is already currently being loaded.", sceneName);
                yield break;
            }
            if (_isUnloading)
            {
                Debug.LogErrorFormat("ScreenDetail: Couldn't load scene [{0}] because scene is currently being unloaded.", sceneName);
                yield break;
            }

            _loadError = false;
            ScreenName = sceneName;//It can be, if this screen is being preloaded in with the ScreenManager.Preload(). the sceneName was already = ScreenName.
            _isLoading = true;
            _loadOperation = SceneManager.LoadSceneAsync(ScreenName, LoadSceneMode.Additive);
            while (_loadOperation != null && !_loadOperation.isDone)
            {
                yield return null;
            }
            _loadOperation = null;

            Scene scene = SceneManager.GetSceneByName(ScreenName);
            if (scene.IsValid())
            {
                LoadedScene = scene;
            }
            else
            {
                Debug.LogErrorFormat("ScreenDetail: Couldn't load scene [{0}] because scene doesn't exist in build settings.", scene.name);
                _isLoading = false; _loadError = true;
                LoadedScene = null; _isLoaded = false;
                yield break;
            }

            SetupScreen(LoadedScene.Value);
        }

        /// <summary>
        /// UnloadOnExit deactivates the controller and then unloads the scene asynchronously. Every
        /// other setting keeps the scene loaded but deactivated, so reopening only needs
        /// SetActivated(true).
        /// </summary>
        public void DisposeScreen(ScreenManager screenManager)
        {
            if (PreloadSetting == ScreenPreloadType.UnloadOnExit)
            {
                _screenController.SetActivated(false); //If scene is reopened, we can easily activate it
                screenManager.StartCoroutine(DoUnloadScene());
            }
            else
            {   //ChangeOnExit refers to activating a screen whenever its open, not to change its value on loading. So, we have to set it off.

                _screenController.SetActivated(false);
            }
        }

        private void DoLoadScene(string sceneName)
        {
            _loadOperation = SceneManager.LoadSceneAsync(sceneName, LoadSceneMode.Additive);
        }

        /// <summary>
        /// References are cleared as soon as the unload starts, so IsLoaded is false during it,
        /// while _isUnloading blocks new loads until the operation finishes.
        /// </summary>
        private IEnumerator DoUnloadScene()
        {
            if (_isLoading)
            {
                Debug.LogErrorFormat("ScreenDetail: Couldn't unload scene [{0}] because scene is already currently being unloaded.", ScreenName);
                yield break;
            }
            if (_isUnloading)
            {
                Debug.LogErrorFormat("ScreenDetail: Couldn't unload scene [{0}] because scene is currently being unloaded.", ScreenName);
                yield break;
            }
            if (LoadedScene == null)
            {
                Debug.LogErrorFormat("ScreenDetail: DoUnloadScene() called when no scene was loaded. Scene [{0}]", ScreenName);
                yield break;
            }

            _isUnloading = true;
            _unloadOperation = SceneManager.UnloadSceneAsync(LoadedScene.Value);
            LoadedScene = null;
            _isLoaded = false;
            _rootGameObjects = null;
            _screenController = null;

            while (!_unloadOperation.isDone)
            {
                yield return null;
            }
            _unloadOperation = null;
            _isUnloading = false;
        }

        /// <summary>
        /// Uses the first root object that carries a BaseScreenController, and never searches
        /// children. If none is found, a new object is moved into the loaded scene, because new
        /// GameObjects go to the active scene, and a default controller is added. InitializeScreen
        /// runs after _isLoading is cleared.
        /// </summary>
        private void SetupScreen(Scene loadedScene)
        {
            _rootGameObjects = loadedScene.GetRootGameObjects();
            for (int i = 0; i < _rootGameObjects.Length; i++)
            {
                _screenController = _rootGameObjects[i].GetComponent<BaseScreenController>();
                if (_screenController != null)
                    break;
            }
            if (_screenController == null)
            {
                GameObject go = new GameObject() { name = ScreenControllerGameObjName };
                SceneManager.MoveGameObjectToScene(go, loadedScene);
                _screenController = go.AddComponent<BaseScreenController>();

                Debug.LogWarningFormat("ScreenDetail: ScreenController not found in scene [{0}]! DefaultScreenController was added.", ScreenName);
            }
            
            _isLoading = false;
            _screenController.InitializeScreen();
        }

        #region Reload
        /// <summary>
        /// Loads a second additive instance of the same scene, then drops the old one. With
        /// unloadOldImmediately the old instance unloads while the new one loads; otherwise it
        /// unloads only after the new one has finished loading.
        /// </summary>
        public IEnumerator ReloadScene(ScreenManager screenManager, bool unloadOldImmediately)
        {
            if (_isLoading)
            {
                Debug.LogErrorFormat("ScreenDetail: Couldn't unload scene [{0}] because scene is already currently being unloaded.", ScreenName);
                yield break;
            }
            if (_isUnloading)
            {
                Debug.LogErrorFormat("ScreenDetail: Couldn't unload scene [{0}] because scene is currently being unloaded.", ScreenName);
                yield break;
            }
            if (LoadedScene == null)
            {
                Debug.LogErrorFormat("ScreenDetail: DoUnloadScene() called when no scene was loaded. Scene [{0}]", ScreenName);
                yield break;
            }

            // Both instances share a name, so the old scene's hash code is what tells them apart
            // in the scan below.
            int oldScreenHash = LoadedScene == null ? 0 : LoadedScene.Value.GetHashCode();
            Scene oldScene = LoadedScene.Value;

            if (unloadOldImmediately)
            {
                _unloadOperation = SceneManager.UnloadSceneAsync(LoadedScene.Value);
                _isUnloading = true;
                LoadedScene = null;
                _isLoaded = false;
                _rootGameObjects = null;
                _screenController = null;
            }

            _isLoading = true;
            _loadError = false;
            _loadOperation = SceneManager.LoadSceneAsync(ScreenName, LoadSceneMode.Additive);

            // With an immediate unload, the loop waits for both operations to finish.
            while ((unloadOldImmediately && !_unloadOperation.isDone) || !_loadOperation.isDone)
            {
                yield return null;
            }
            _unloadOperation = null;
            _loadOperation = null;
            _isUnloading = false;

            // Takes the first loaded scene with this name that is not the old instance.
            for (int i = 0; i < SceneManager.sceneCount; i++)
            {
                Scene scene = SceneManager.GetSceneAt(i);
                if (scene.name == ScreenName && scene.GetHashCode() != oldScreenHash)
                {
                    if (scene.IsValid())
                    {
                        LoadedScene = scene;
                    }
                    else
                    {
                        Debug.LogErrorFormat("ScreenDetail: Couldn't load scene [{0}] because scene doesn't exist in build settings.", ScreenName);
                        _isLoading = false;
                        LoadedScene = null; _isLoaded = false;
                        yield break;
                    }
                    break;
                }
            }

            if (!unloadOldImmediately)
            {
                _unloadOperation = SceneManager.UnloadSceneAsync(oldScene);
                _isUnloading = true;

                while (!_unloadOperation.isDone)
                {
                    yield return null;
                }
                _unloadOperation = null;
                _isUnloading = false;
            }

            // Setup, IsLoaded and the signal happen only when a new instance was found; otherwise
            // nothing is dispatched.
            if (LoadedScene != null)
            {
                SetupScreen(LoadedScene.Value);
                _isLoaded = true;
                OnScreenLoadResultSignal.Dispatch(this);
            }
        }
        #endregion
    }
}
