/*
 * Coordinates screen changes for a Unity scene. At a configured moment it creates a ScreenDetail
 * for each preload setting and waits until the ones marked Preload have loaded. Each ChangeScreen
 * call then runs one coroutine: it plays an optional exit transition, loads, reloads or
 * reactivates the target screen, disposes the previous one, prepares and enters the new one, and
 * restores focus. A single _changingState flag allows only one change at a time. Window events and
 * occlusion changes from the WindowManager reach the active controller only while no change is
 * running. Three lazily created signals report preload completion, the start of a change and the
 * finished change.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using strange.extensions.signal.impl;
using Assets.ExternalAssets.DorlaVia.EditorUtils.EditorAtributes;
using Assets.ExternalAssets.DorlaVia.View.Screen.ScreenTransition;
using Assets.ExternalAssets.DorlaVia.View.Window;
using Assets.Scripts.Core;
using Assets.Scripts.Core.View.Screen;

namespace Assets.ExternalAssets.DorlaVia.View.Screen
{
    /// <summary>
    /// Holds at most one active screen. ScreenDetails only grows here: entries are added, never
    /// removed.
    /// </summary>
    public class ScreenManager : MonoBehaviour, IInspectable
    {
        /// <summary>
        /// When true, Awake replaces any inspector-assigned TransitionManager with
        /// TransitionManager.Instance, and the transition steps in DoChangeScreen run.
        /// </summary>
        public bool UseTransitionManager = true;
        /// <summary>
        /// Only gates the signal subscriptions in Awake. Later steps check WindowManager for null
        /// instead, so an assigned WindowManager still gets its root view attached and still
        /// decides focus even when this is false.
        /// </summary>
        public bool UseWindowManager = true;
        /// <summary>
        /// Optional; while a screen that is not yet loaded is loading, it receives that screen's
        /// LoadProgress each frame.
        /// </summary>
        public IProgressDisplay ProgressDisplay;
        
        [ConditionalHide("UseTransitionManager")]
        public TransitionManager TransitionManager;
        
        [ConditionalHide("UseWindowManager")]
        public WindowManager WindowManager;
        /// <summary>
        /// Chooses whether PreloadScreens runs from Awake, from Start, or lazily at the beginning
        /// of the first DoChangeScreen.
        /// </summary>
        public ScreensPreloadTime PreloadTime = ScreensPreloadTime.OnFirstScreenChange;
        public List<ScreenPreloadSettings> ScreenPreloadSetting = new List<ScreenPreloadSettings>();    
        public string InitialScreen;

        /// <summary>
        /// Null until the first successful screen change.
        /// </summary>
        public string CurrentScreenID { get { return _activeScreen != null ? _activeScreen.ScreenName : null; } }
        public BaseScreenController ActiveSceneController { get { return _activeScreen == null ? null : _activeScreen.ScreenController; } }

        public float PreloadProgress
        {
            get { return _preloadProgress; }
        }

        public bool Preloaded
        {
            get { return _preloaded; }
            // The completion signal fires only if OnPreloadCompleteSignal was read before this
            // point, because that getter is what creates it.
            private set
            {
                _preloaded = value;

                if (_preloaded && _preloadCompleteSignal != null)
                    _preloadCompleteSignal.Dispatch();
            }
        }

        /// <summary>
        /// Created on first access, so the final Dispatch in DoChangeScreen always has an instance
        /// even when nobody listens.
        /// </summary>
        public Signal<string> OnScreenChangedSignal
        {
            get
            {
                if (_screenChangedSignal == null)
                    _screenChangedSignal = new Signal<string>();

                return _screenChangedSignal;
            }
        }

        public Signal OnPreloadCompleteSignal
        {
            get
            {
                if (_preloadCompleteSignal == null)
                    _preloadCompleteSignal = new Signal();

                return _preloadCompleteSignal;
            }
        }

        /// <summary>
        /// Receives the new controller and the old one (or null) after the new screen has loaded
        /// but before the old screen is disposed. It fires only if this property was read earlier.
        /// </summary>
        public Signal<BaseScreenController, BaseScreenController> OnScreenStartChangingSignal
        {
            get
            {
                if (_screenStartChangingSignal == null)
                    _screenStartChangingSignal = new Signal<BaseScreenController, BaseScreenController>();

                return _screenStartChangingSignal;
            }
        }

        /// <summary>
        /// Every screen known so far, added by PreloadScreens and on demand by GetScreenDetail.
        /// </summary>
        [SerializeField, DisableInInspector] List<ScreenDetail> ScreenDetails = new List<ScreenDetail>();

        [SerializeField, DisableInInspector]
        private bool _preloaded;

        private float _preloadProgress;
        private ScreenDetail _activeScreen;
        private ScreenDetail _oldScreen;
        /// <summary>
        /// True from ChangeScreen until DoChangeScreen finishes or aborts. It rejects overlapping
        /// changes and suppresses focus and occlusion forwarding.
        /// </summary>
        private bool _changingState;
        private string _nextScreenName;
        /// <summary>
        /// Last occlusion state reported, stored even during a change so DoChangeScreen can apply
        /// it when the change ends.
        /// </summary>
        private bool _occluded;
        private Signal<string> _screenChangedSignal;
        private Signal _preloadCompleteSignal;
        private Signal<BaseScreenController, BaseScreenController> _screenStartChangingSignal;

        protected void Awake()
        {
            if (UseTransitionManager)
                TransitionManager = TransitionManager.Instance;

            if (PreloadTime == ScreensPreloadTime.OnAwake)
                StartCoroutine(PreloadScreens());

            if (UseWindowManager && WindowManager != null)
            {
                // Without a WindowManager, or with UseWindowManager false, window events and
                // occlusion never reach screen controllers.
                WindowManager.OnWindowEventSignal.AddListener(OnWindowEvent);
                WindowManager.OnViewOcclusionChangeSignal.AddListener(OnViewOcclusionChange);
            }
        }

        protected void Start()
        {
            if (PreloadTime == ScreensPreloadTime.OnStart)
                StartCoroutine(PreloadScreens());
        }

        /// <summary>
        /// Registers every preload setting, starts loading the Preload ones, then polls once per
        /// frame until all of them report IsLoaded. A second call only logs a warning.
        /// </summary>
        public IEnumerator PreloadScreens()
        {
            if (_preloaded)
            {
                Debug.LogWarning("ScreenManager.PreloadScreens() called again. Preload is already completed!");
                yield break;
            }

            if (ScreenPreloadSetting != null && ScreenPreloadSetting.Count > 0)
            {
                for (int i = 0; i < ScreenPreloadSetting.Count; i++)
                {
                    //PRELOAD
                    ScreenPreloadSettings preloadParameter = ScreenPreloadSetting[i];
                    ScreenDetail screenDetail = new ScreenDetail(preloadParameter.ID.ToStringID(), preloadParameter.PreloadType);
                    ScreenDetails.Add(screenDetail);

                    if (screenDetail.PreloadSetting == ScreenPreloadType.Preload)
                        screenDetail.PreloadScene(this);
                }

                //Wait
                bool allLoaded;
                do
                {
                    allLoaded = true;
                    float progress = 0;

                    // The scan stops at the first Preload screen still loading, so a frame's sum
                    // covers only screens up to it, divided by the setting count. Example: three
                    // settings, with the first at 0.5 and still loading, gives 0.5 / 3 ≈ 0.17.
                    for (int i = 0; i < ScreenDetails.Count; i++)
                    {
                        ScreenDetail screen = ScreenDetails[i];
                        progress += screen.LoadProgress;

                        if (screen.PreloadSetting == ScreenPreloadType.Preload && !screen.IsLoaded)
                        {
                            allLoaded = false;
                            break;
                        }
                    }

                    _preloadProgress = progress / ScreenPreloadSetting.Count;
                    yield return null;
                }
                while (!allLoaded);
                // Set to exactly 1 once every Preload screen is loaded, whatever the summed values
                // were.
                _preloadProgress = 1;
            }

            // Also reached with an empty or null settings list, so preloading is then marked
            // complete at once and the signal still fires.
            Preloaded = true;
        }

        /// <summary>
        /// Returns false without queueing when the name is empty or a change is already running;
        /// requests are never buffered. The extra arguments are passed to PrepareScreen of the new
        /// controller.
        /// </summary>
        public bool ChangeScreen(string sceneName, params object[] list)
        {
            if (string.IsNullOrEmpty(sceneName))
            {
                Debug.LogError("ScreenManager.ChangeScreen: Screen name is null or empty!");
                return false;
            }

            if (!_changingState)
            {
                _changingState = true;
                StartCoroutine(DoChangeScreen(sceneName, list));
                return true;
            }
            else
            {
                Debug.LogWarningFormat("ScreenManager: Trying to change screen to [{0}] while the screen is already being changed to [{1}]",
                    sceneName,
                    _nextScreenName);
                return false;
            }
        }

        /// <summary>
        /// Linear search by name in which the first match wins. An unknown name creates and
        /// registers a new UnloadOnExit detail, so the result is never null.
        /// </summary>
        private ScreenDetail GetScreenDetail(string screenName)
        {
            ScreenDetail screenDetail = null;

            for (int i = 0; i < ScreenDetails.Count; i++)
            {
                screenDetail = ScreenDetails[i];
                if (screenDetail.ScreenName == screenName)
                    break;

                // Cleared so that finishing the loop without a match leaves null.
                screenDetail = null;
            }

            if (screenDetail == null)
            {
                screenDetail = new ScreenDetail(screenName, ScreenPreloadType.UnloadOnExit);
                ScreenDetails.Add(screenDetail);
            }

            return screenDetail;
        }

        /// <summary>
        /// Passes every window event to a controller implementing IWindowManagerUpdateCallback.
        /// Focus goes off when a window opens and back on when all close, but not during a change,
        /// because DoChangeScreen sets focus itself at the end.
        /// </summary>
        private void OnWindowEvent(WindowEventType eventType, WindowDetail windowDetail)
        {
            if (_activeScreen != null)
            {
                BaseScreenController screenController = _activeScreen.ScreenController;
                if (screenController != null)
                {
                    IWindowManagerUpdateCallback updateCallback = screenController as IWindowManagerUpdateCallback;
                    if (updateCallback != null)
                        updateCallback.OnWindowManagerUpdate(eventType, windowDetail);

                    if (eventType == WindowEventType.Open && !_changingState)
                        screenController.SetFocus(false);

                    if (eventType == WindowEventType.AllClosed && !_changingState)
                        screenController.SetFocus(true);
                }
            }
        }

        private void OnViewOcclusionChange(bool occluded)
        {
            // Repeated reports of the same state are dropped.
            if (_occluded == occluded)
                return;

            _occluded = occluded;
            if (_activeScreen != null && !_changingState)
                _activeScreen.ScreenController.SetOccluded(occluded);
        }

        /// <summary>
        /// Runs one screen change from start to finish; _changingState was already set by
        /// ChangeScreen.
        /// </summary>
        private IEnumerator DoChangeScreen(string sceneName, params object[] paramList)
        {
            _nextScreenName = sceneName;

            //PRELOAD SCREENS (IF PRELOADING HAS NOT STARTED)
            if (!Preloaded && PreloadTime == ScreensPreloadTime.OnFirstScreenChange)
            {
                // Preloading runs inline here, so the target screen may already be loaded when it
                // finishes.
                yield return PreloadScreens();
            }

            // Close screen (prepare it for unload)
            if (ActiveSceneController != null)
                ActiveSceneController.OnScreenClosing();

            if (UseTransitionManager && TransitionManager != null)
            {
                //Prepare Transition
                string activeScreenName = _activeScreen == null ? null : _activeScreen.ScreenName;
                TransitionManager.PrepareTransition(activeScreenName, _nextScreenName);

                //Only make transition "out" if there is an screen already
                if (_activeScreen != null)
                {
                    // The exit transition uses the first camera not tagged Transition, which at
                    // this point still belongs to the old screen.
                    yield return TransitionManager.OnOldScreenClosing(GetSceneCamera());                    
                }

                TransitionManager.EnableTransitionOverlay();    //Keep the old buffer on screen
            }

            //Leave current Screen / Load next screen
            {
                ScreenDetail _newScreen;
                // Requesting the current screen reloads it in place instead of registering or
                // loading it again.
                if (_activeScreen != null && _activeScreen.ScreenName == _nextScreenName)
                {
                    _newScreen = GetScreenDetail(_nextScreenName);
                    yield return _newScreen.ReloadScene(this, true);
                }
                else
                {                    
                    _newScreen = GetScreenDetail(_nextScreenName);                    
                    if (!_newScreen.IsLoaded)
                    {
                        _newScreen.LoadScreen(this); //Apenas inicia a carga da view
                        if (ProgressDisplay != null)
                            ProgressDisplay.Progress = _newScreen.LoadProgress;

                        while (!_newScreen.IsLoaded && !_newScreen.LoadError)
                        {                            
                            yield return null;
                            if (ProgressDisplay != null)
                                ProgressDisplay.Progress = _newScreen.LoadProgress;
                        }                        
                    }
                    else
                    {
                        // Already loaded, for example by preloading, so it only needs
                        // reactivating.
                        _newScreen.ScreenController.SetActivated(true);
                    }
                }

                // A load that stopped with LoadError leaves IsLoaded false. The change is
                // abandoned with the old screen still active, and both fields are reset so
                // ChangeScreen accepts new requests.
                if (!_newScreen.IsLoaded)
                {
                    Debug.LogErrorFormat("ScreenManager: Couldn't load screen [{0}] - screen changing aborted!",
                        _newScreen.ScreenName);
                    if (UseTransitionManager && TransitionManager != null)
                    {
                        yield return TransitionManager.OnNewScreenLoaded(GetSceneCamera());
                        yield return TransitionManager.Animate(true);
                    }
                    _nextScreenName = null;
                    _changingState = false;
                    yield break;
                }
                
                //Nao disposa mais a tela antiga aqui, para manter os controllers todos vivos
                if (_activeScreen != null)
                {
                    // The outgoing screen loses focus before the swap; the incoming one gets focus
                    // only at the end.
                    _activeScreen.ScreenController.SetFocus(false);
                }
                _oldScreen = _activeScreen;
                _activeScreen = _newScreen;
            }

            //Dispatch OnScreenChanging [ Before Unloading old screen / Before Controller ChangeScreen ]
            if (_screenStartChangingSignal != null)
            {
                _screenStartChangingSignal.Dispatch(
                   _activeScreen.ScreenController,
                   _oldScreen == null ? null : _oldScreen.ScreenController);
            }

            //Dispose old screen if it's diferent from the new one
            if (_oldScreen != null && _activeScreen != _oldScreen)
            {
                if (WindowManager != null)
                    _oldScreen.ScreenController.RemoveChildView(WindowManager.RootViewEventBehaviour);

                _oldScreen.DisposeScreen(this);
            }

            //Iniciando a tela
            _activeScreen.SetAsActiveScreen();

            if (WindowManager != null)
                _activeScreen.ScreenController.AddChildView(WindowManager.RootViewEventBehaviour);
            _activeScreen.ScreenController.PrepareScreen(paramList);

            //Fazer transição IN // ENTRADA
            if (UseTransitionManager && TransitionManager != null)
            {
                yield return TransitionManager.OnNewScreenLoaded(GetSceneCamera());

                // The screen is held inactive while the entry animation plays and reactivated once
                // it completes.
                _activeScreen.ScreenController.SetActivated(false);
                yield return TransitionManager.Animate(true);
                _activeScreen.ScreenController.SetActivated(true);
            }

            // Both fields are cleared before OnScreenOpened, so a change requested from inside it
            // is accepted.
            _nextScreenName = null;
            _changingState = false;
            _activeScreen.ScreenController.OnScreenOpened();

            // Focus is given only when no window is open, or always when there is no
            // WindowManager.
            bool hasFocus = false;
            if (WindowManager != null)
            {
                if (WindowManager.OpenedWindows.Count == 0)
                {
                    hasFocus = true;
                    _activeScreen.ScreenController.SetFocus(true);
                }
            }
            else
            {
                hasFocus = true;
                _activeScreen.ScreenController.SetFocus(true);                
            }

            OnScreenChangedSignal.Dispatch(sceneName);

            // An unfocused screen gets the stored occlusion state, because OnViewOcclusionChange
            // skipped the controller while the change was running.
            if (!hasFocus)
            {
                _activeScreen.ScreenController.SetOccluded(_occluded);
            }
        }

        /// <summary>
        /// Returns the first camera in Camera.allCameras not tagged Transition, or null if there is
        /// none; the order is Unity's camera list order.
        /// </summary>
        private Camera GetSceneCamera()
        {
            for (int i = 0; i < Camera.allCamerasCount; i++)
            {
                Camera camera = Camera.allCameras[i];
                if (!camera.CompareTag("Transition"))
                    return camera;
            }

            return null;
        }
    }
}
