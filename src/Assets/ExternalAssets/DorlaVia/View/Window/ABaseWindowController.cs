/*
 * Drives a window's open, close, focus and occlusion lifecycle on top of its CanvasGroup. Opening
 * runs WindowWillOpen, then WindowOpeningHandler or WindowOpeningImmediatelyHandler, and ends in
 * WindowOpenedHandler, which restores interaction and runs hooks, callbacks and the open signal.
 * OnWindowReady fires once per opening, when State is Opened and the window has focus. The
 * CloseWindow overloads only dispatch a close request carrying an immediate flag and a result; the
 * closing handlers and OnWindowCloseAnimationFinished then run callbacks and hooks and release the
 * blurred background.
 */
using System;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using Assets.Scripts.Core;
using Assets.Scripts.Core.Helpers;
using Assets.ExternalAssets.DorlaVia.EditorUtils.EditorAtributes;

namespace Assets.ExternalAssets.DorlaVia.View.Window
{
    /// <summary>
    /// Basic view controller class for all opening / closing windows.
    /// Define window setup logic here and handle specific opening / closing states
    /// </summary>
    [RequireComponent(typeof(CanvasGroup))]
    public abstract class ABaseWindowController : ViewEventBehaviour
    {
        #region Public fields

        /// <summary>
        /// One-shot: OnWindowCloseAnimationFinished invokes it and then clears it. The callback
        /// overloads of CloseWindow add to it with +=, so several callbacks can be queued.
        /// </summary>
        public Action CloseFinishedCallback;
        /// <summary>
        /// One-shot: WindowOpenedHandler invokes it once and then clears it.
        /// </summary>
        public Action OpenFinishedCallback;
        /// <summary>
        /// Should the window be closed when back key is pressed (android back key, esc key)
        /// </summary>
        public bool CloseWindowOnBackPress = false;

        /// <summary>
        /// When unset, opening and closing do not animate.
        /// </summary>
        public Animation.WindowAnimationController AnimationController;
        /// <summary>
        /// Optional; WindowWillOpen fills it with a blurred screenshot, and
        /// OnWindowCloseAnimationFinished destroys that sprite and its texture.
        /// </summary>
        public Image BlurredBackground;

        #endregion Public fields
        #region Header Occlusion Setup properties

        [Header("Occlusion Setup")]
        /// <summary>
        /// This field specifies the moment when this window is occluding view and absolutely nothing 
        /// is visible under the window. This setting is used for performance optimization.
        /// </summary>
        [Tooltip("This specifies moment when this window is occluding view and nothing is visible under the window.")]
        public WindowOccludingView WindowOccludesView;
        /// <summary>
        /// Specify action that will be taken when this window is being occluded.
        /// </summary>
        [Tooltip("Specify action that will be taken when this window is being occluded.")]
        public WindowOccludedAction ActionOnBeingOccluded;
        #endregion Header Occlusion Setup
        #region Header Window State Peeking

        [Header("Window State Peeking")]
        /// <summary>
        /// Is window being occluded by other window
        /// </summary>
        [SerializeField]
        [DisableInInspector]
        private bool _isOccluded;

        /// <summary>
        /// Does window has focus
        /// </summary>
        [SerializeField]
        [DisableInInspector]
        private bool _hasFocus;

        /// <summary>
        /// WindowState of this window
        /// </summary>
        [SerializeField]
        [DisableInInspector]
        private WindowDetail.WindowState _state;        

        #endregion Header Window States

        #region Private fields

        /// <summary>
        /// Cached in Awake; every handler below uses it, so none of them may run before Awake.
        /// </summary>
        private CanvasGroup _canvasGroup;

        /// <summary>
        /// Window ID synchronized with all other views.
        /// </summary>
        internal int _windowDetailID;


        private readonly Signal _onOpenAnimationFinishedSignal = new Signal();
        private readonly Signal _onCloseAnimationFinishedSignal = new Signal();
        /// <summary>
        /// Carries (immediate, result); false means an animated close is requested.
        /// </summary>
        private readonly Signal<bool,object> _onCloseRequestSignal = new Signal<bool, object>();

        /// <summary>
        /// Set by WindowOpeningHandler and invoked without a null check in WindowOpenedHandler, so
        /// it must be assigned before that runs.
        /// </summary>
        Action _openFinishedInternalCallback;

        /// <summary>
        /// Guards OnWindowReady so it fires once per opening; WindowWillOpen clears it.
        /// </summary>
        private bool _windowReady = false;

        #endregion Private fields

        #region Visibility preservation for disable action

        /// <summary>
        /// Snapshot taken by Hide and restored by Show. Show with no earlier Hide applies the
        /// defaults: alpha 0, no raycast blocking, not interactable.
        /// </summary>
        private float _previousAlpha;
        private bool _previousBlocksRaycasts;
        private bool _previousInteractable;

        #endregion Visibility preservation for disable action

        #region Window Setup Properties

        /// <summary>
        /// Prepare view controller components before it's activated. This is the only method of view controller
        /// that will be called before window opens.
        /// </summary>
        /// <param name="context"></param>
        protected internal abstract void PrepareToOpenWindow(object context);

        /// <summary>
        /// This sets a time scale when this view is open. Useful for critical error dialogs.
        /// </summary>
        [Header("BaseSetup")]
        public float WindowTimeScale = 1.0f;
        #endregion Window Setup Properties

        #region States and Signals

        public bool IsOccluded
        {
            get { return _isOccluded; }
            internal set
            {
                // Equal values return early; otherwise a second Hide would overwrite the snapshot
                // with the hidden values, and Show could never restore the originals.
                if (value == _isOccluded)
                    return;

                ChangeOcclusionState(value);
                OnWindowStateChange();
            }
        }

        public bool HasFocus
        {
            get { return _hasFocus; }
            internal set
            {
                // No equality check: every set runs the focus and state hooks and then may mark
                // the window ready.
                _hasFocus = value;
                OnWindowFocusChange(_hasFocus);
                OnWindowStateChange();

                CheckReadyState();
            }
        }

        public WindowDetail.WindowState State
        {
            get { return _state; }
            internal set
            {
                // Readiness is not checked here; it is checked only when focus is set or when the
                // window finishes opening.
                _state = value;
                OnWindowStateChange();
            }
        }

        internal Signal OnOpenAnimationFinishedSignal { get { return _onOpenAnimationFinishedSignal; } }
        internal Signal OnCloseAnimationFinishedSignal { get { return _onCloseAnimationFinishedSignal; } }
        internal Signal<bool,object> OnCloseRequestSignal { get { return _onCloseRequestSignal; } }

        #endregion States and Signals

        protected internal virtual void InitializeWindow()
        { }

        internal void WindowWillOpen()
        {
            // Writes the fields directly, bypassing the HasFocus setter, so no focus or state
            // hooks run.
            _windowReady = false;
            _hasFocus = false;

            if (BlurredBackground != null)
            {
                BlurredBackground.sprite = ScreenshotHelper.BlurredToSpriteWidth(256, 2,
                    2, CaptureMethod.RenderToTex);
            }
        }

        protected internal virtual void OnWindowFocusChange(bool hasFocus)
        { }

        protected internal virtual void OnWindowOccludedChange()
        { }

        protected internal virtual void OnWindowStateChange()
        { }

        protected internal virtual void OnWindowOpened()
        { }

        protected internal virtual void OnWindowReady()
        { }

        protected internal virtual void OnWindowClosed()
        { }

        protected internal void WindowOpeningImmediatelyHandler(Action openingFinishedCallback)
        {
            if (AnimationController != null)
            {
                // Interaction stays off and raycasts stay blocked until WindowOpenedHandler turns
                // interaction back on.
                if (_canvasGroup.interactable)
                    _canvasGroup.interactable = false;
                if (!_canvasGroup.blocksRaycasts)
                    _canvasGroup.blocksRaycasts = true;

                // Snaps to the open pose, then finishes synchronously. In this branch the caller's
                // callback runs after WindowOpenedHandler; the branch without a controller runs it
                // before.
                AnimationController.SetToOpenState();
                OnWindowOpenAnimationFinished();
                openingFinishedCallback();
            }
            else
            {
                openingFinishedCallback();
                WindowOpenedHandler();
            }
        }
        protected internal bool WindowOpeningHandler(Action openingFinishedCallback)
        {
            // Returns true when an open animation was started; WindowOpenedHandler then runs
            // later, when the controller's open-finished signal subscribed in Awake fires. False
            // means the window opened synchronously.
            _openFinishedInternalCallback = openingFinishedCallback;
            if (AnimationController != null)
            {
                if (_canvasGroup.interactable)
                    _canvasGroup.interactable = false;
                if (!_canvasGroup.blocksRaycasts)
                    _canvasGroup.blocksRaycasts = true;

                // Resets to the closed pose first, so the open animation always starts from it.
                AnimationController.SetToClosedState();
                AnimationController.BeginOpenAnimation(null);

                return true;
            }
            WindowOpenedHandler();

            return false;
        }

        protected internal void OnWindowOpenAnimationFinished()
        {
            WindowOpenedHandler();
        }

        /// <summary>
        /// Order: interaction back on, OnWindowOpened, internal callback, open signal, one-shot
        /// public callback, then the readiness check.
        /// </summary>
        protected internal void WindowOpenedHandler()
        {
            //first restore interactablity on canvas group
            if (!_canvasGroup.interactable)
                _canvasGroup.interactable = true;

            //call virtual method
            OnWindowOpened();

            //invoke internal callback
            _openFinishedInternalCallback();

            //dispatch open signal
            _onOpenAnimationFinishedSignal.Dispatch();

            if (OpenFinishedCallback != null)
            {
                OpenFinishedCallback();
                OpenFinishedCallback = null;
            }
            CheckReadyState();
        }

        public override void OnBackKeyPress(out bool stopPropagation)
        {
            //if property set, close this window and stop propagation
            if (CloseWindowOnBackPress)
            {
                stopPropagation = true;
                // Only dispatches the close request; the closing itself is left to the request's
                // listener.
                CloseWindow();
            }
            else//else pass event further
            {
                base.OnBackKeyPress(out stopPropagation);
            }
        }

        protected internal void WindowClosingImmediatelyHandler(Action closingFinishedCallback)
        {
            if (_canvasGroup.interactable)
                _canvasGroup.interactable = false;

            // Runs the caller's callback and then the finish handler synchronously, with no
            // animation.
            closingFinishedCallback();

            OnWindowCloseAnimationFinished();
        }

        /// <summary>
        /// Window Close Handler - common code for closing window
        /// </summary>
        protected internal void WindowClosingHandler(Action closingFinishedCallback)
        {
            if (AnimationController != null)
            {
                if (_canvasGroup.interactable)
                    _canvasGroup.interactable = false;

                // The finish handler is not called here; with a controller it follows from the
                // close-finished signal subscribed in Awake.
                AnimationController.BeginCloseAnimation(closingFinishedCallback);
            }
            else
            {
                closingFinishedCallback();
            }
        }

        protected internal void OnWindowCloseAnimationFinished()
        {
            //dispatch close signal
            _onCloseAnimationFinishedSignal.Dispatch();

            if (CloseFinishedCallback != null)
            {
                CloseFinishedCallback();
                CloseFinishedCallback = null;
            }

            //call virtual method
            OnWindowClosed();

            if (BlurredBackground != null)
            {
                var sprite = BlurredBackground.sprite;
                if (sprite != null)
                {
                    // The sprite is detached before it and its texture are destroyed; unused
                    // assets are then unloaded to free memory.
                    BlurredBackground.sprite = null;
                    var texture = sprite.texture;
                    Destroy(sprite);
                    Destroy(texture);
                    Resources.UnloadUnusedAssets();
                }
            }
        }

        private void CheckReadyState()
        {
            // Example: State Opened with no focus does nothing; when focus is later set true, this
            // check passes and OnWindowReady runs once.
            if (!_windowReady && State == WindowDetail.WindowState.Opened && HasFocus)
            {
                _windowReady = true;
                OnWindowReady();
            }
        }

        private void ChangeOcclusionState(bool newState)
        {
            _isOccluded = newState;
            if (_isOccluded)
            {
                // Any ActionOnBeingOccluded other than Hide or Disable changes nothing visible,
                // but OnWindowOccludedChange still runs.
                switch (ActionOnBeingOccluded)
                {
                    case WindowOccludedAction.Hide:
                        Hide();
                        break;
                    case WindowOccludedAction.Disable:
                        gameObject.SetActive(false);
                        break;
                }
            }
            else
            {
                switch (ActionOnBeingOccluded)
                {
                    case WindowOccludedAction.Hide:
                        Show();
                        break;
                    case WindowOccludedAction.Disable:
                        gameObject.SetActive(true);
                        break;
                }
            }
            OnWindowOccludedChange();
        }

        protected internal virtual void DisableWindow()
        {
            gameObject.SetActive(false);
        }

        protected internal virtual void EnableWindow()
        {
            gameObject.SetActive(true);
        }

        protected internal virtual void Hide()
        {
            //store original values
            _previousAlpha = _canvasGroup.alpha;
            _previousBlocksRaycasts = _canvasGroup.blocksRaycasts;
            _previousInteractable = _canvasGroup.interactable;
            //hide object
            _canvasGroup.alpha = 0;
            _canvasGroup.blocksRaycasts = false;
            _canvasGroup.interactable = false;
        }

        protected internal virtual void Show()
        {
            //restore original values
            _canvasGroup.alpha = _previousAlpha;
            _canvasGroup.blocksRaycasts = _previousBlocksRaycasts;
            _canvasGroup.interactable = _previousInteractable;
        }

        protected virtual void Awake()
        {
            // The listeners added below are removed again in OnDestroy.
            _canvasGroup = this.GetOrAddComponent<CanvasGroup>();

            // Unity's bool conversion of an Object is false both when it is unset and when it has
            // been destroyed.
            if (AnimationController)
            {
                AnimationController.OnOpenAnimationFinishedSignal.AddListener(OnWindowOpenAnimationFinished);
                AnimationController.OnCloseAnimationFinishedSignal.AddListener(OnWindowCloseAnimationFinished);
            }
        }

        /// <summary>
        /// Dispose all view controller elements, destroy command
        /// </summary>
        protected override void OnDestroy()
        {
            base.OnDestroy();

            if (AnimationController)
            {
                AnimationController.OnOpenAnimationFinishedSignal.RemoveListener(OnWindowOpenAnimationFinished);
                AnimationController.OnCloseAnimationFinishedSignal.RemoveListener(OnWindowCloseAnimationFinished);
            }
        }

        #region Public methods

        public WindowDetail GetOpenedWindowDetail()
        {
            // Looks the window up in the WindowManager singleton by the ID stored on this
            // controller.
            return WindowManager.Instance.GetOpenedWindow(_windowDetailID);
        }

        /// <summary>
        /// Close window with dereferennce to the view controller
        /// </summary>
        public void CloseWindow(object result)
        {
            // false asks for an animated close; the listener decides how the window closes.
            _onCloseRequestSignal.Dispatch(false, result);
        }

        public void CloseWindow()
        {
            _onCloseRequestSignal.Dispatch(false, null);
        }

        /// <summary>
        /// Close window and provide a callback to dereference
        /// </summary>
        public void CloseWindow(object result, Action onCloseCallback)
        {
            // The callback is queued before the request, so it is already in place if the close
            // completes during the dispatch.
            CloseFinishedCallback += onCloseCallback;
            CloseWindow(result);
        }

        /// <summary>
        /// Close immediately -  instantly deactivates view controller and sets window state to closed
        /// </summary>
        public void CloseWindowImmediately(object result)
        {
            // true asks for an immediate close.
            _onCloseRequestSignal.Dispatch(true, result);
        }
        public void CloseWindowImmediately()
        { _onCloseRequestSignal.Dispatch(true, null); }

        /// <summary>
        /// Close immediately - instantly deactivates view controller and sets window state to closed
        /// </summary>
        public void CloseWindowImmediately(object result, Action onCloseCallback)
        {
            CloseFinishedCallback += onCloseCallback;
            CloseWindowImmediately(result);
        }
        #endregion Public methods
    }
}
