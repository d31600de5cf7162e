/*
 * Opens windows by WindowID from the prefabs its WindowPrefabLink list names (loaded through
 * Resources), keeps the opened ones in a stack whose top window has the focus, tells windows
 * under an occluding window that they are occluded and reports to the screen whether the view is
 * occluded. A closed window is kept for the next opening (Preload, LoadAndStore) or destroyed
 * (LoadAndDestroy). The back key goes to the top window.
 */
using System;
using System.Collections.Generic;
using strange.extensions.signal.impl;
using UnityEngine;
using Assets.Scripts.Core;

namespace Assets.ExternalAssets.DorlaVia.View.Window
{
    /// <summary>
    /// A singleton, so the static GetParentWindowDetail can reach the live instance. The order of
    /// _openedWindows is the window stack, with the last entry on top.
    /// </summary>
    public class WindowManager : Singleton<WindowManager>, IWindowManager
    {
        /// <summary>
        /// Each link maps a WindowID to a Resources path and a preload setting; when several links
        /// share an ID, the first one is used.
        /// </summary>
        public List<WindowPrefabLink> WindowPrefabs = new List<WindowPrefabLink>();
        /// <summary>
        /// Parent for instantiated windows; when unset, they go under this manager's transform.
        /// </summary>
        public Transform WindowsParent;

        /// <summary>
        /// Openings from bottom to top; a window in Closing state stays here until its close
        /// completion runs.
        /// </summary>
        private readonly List<WindowDetail> _openedWindows = new List<WindowDetail>();
        /// <summary>
        /// At most one reusable controller per WindowID; on close, the stored controller is
        /// deactivated rather than destroyed.
        /// </summary>
        private readonly Dictionary<WindowID, ABaseWindowController> _storedWindows = new Dictionary<WindowID, ABaseWindowController>();
        /// <summary>
        /// Controllers whose InitializeWindow has run; a destroyed controller is removed, so the
        /// set holds only live instances.
        /// </summary>
        private readonly HashSet<ABaseWindowController> _initializedWindows = new HashSet<ABaseWindowController>();
        private readonly Signal<WindowEventType, WindowDetail> _onWindowEventSignal = new Signal<WindowEventType, WindowDetail>();
        private readonly Signal<bool> _onViewOcclusionChangeSignal = new Signal<bool>();
        /// <summary>
        /// Created on first use; windows opened without a parent window are attached to it as child
        /// views.
        /// </summary>
        private ViewEventBehaviour _rootViewEventBehaviour;
        /// <summary>
        /// Pre-incremented when a window opens, so the first WindowDetail ID is 1 and IDs only
        /// grow.
        /// </summary>
        private int _lastWindowDetailID;
        /// <summary>
        /// The last occlusion value dispatched, so the signal fires only when it changes.
        /// </summary>
        private bool _viewOccluded;

        public Signal<WindowEventType, WindowDetail> OnWindowEventSignal { get { return _onWindowEventSignal; } }
        public Signal<bool> OnViewOcclusionChangeSignal { get { return _onViewOcclusionChangeSignal; } }
        /// <summary>
        /// Returns the live list, not a copy; code that closes windows while iterating must copy it
        /// first, as CloseAllWindows does.
        /// </summary>
        public List<WindowDetail> OpenedWindows { get { return _openedWindows; } }

        public IViewEventBehavior RootViewEventBehaviour
        {
            get
            {
                if (_rootViewEventBehaviour == null)
                {
                    GameObject root = new GameObject("RootViewEventBehaviour");
                    root.transform.SetParent(transform);
                    _rootViewEventBehaviour = root.AddComponent<ViewEventBehaviour>();
                }
                return _rootViewEventBehaviour;
            }
        }

        /// <summary>
        /// Only Preload links are instantiated here, and they start inactive; other windows are
        /// created on their first opening.
        /// </summary>
        protected override void Initialize()
        {
            base.Initialize();

            for (int i = 0; i < WindowPrefabs.Count; i++)
            {
                WindowPrefabLink link = WindowPrefabs[i];
                // The ContainsKey check keeps the first Preload link when several share a type.
                if (link.Preload == WindowPreloadSetting.Preload && !_storedWindows.ContainsKey(link.Type))
                {
                    ABaseWindowController controller = CreateWindow(link);
                    if (controller != null)
                    {
                        _storedWindows[link.Type] = controller;
                    }
                }
            }
        }

        // The back key (Android back, Escape) goes to the top window and the views under it.
        private void Update()
        {
            // Closing windows are skipped, so the key goes to the topmost window that is still
            // opening or opened.
            WindowDetail top = GetTopWindow(null);
            if (top != null && Input.GetKeyDown(KeyCode.Escape))
            {
                bool stopPropagation;
                top.WindowController.PropagateBackKeyPress(out stopPropagation);
            }
        }

        /// <summary>
        /// Finds or creates a controller, wraps it in a WindowDetail, hooks its close request and
        /// attaches it to the parent view. It then pushes the window, initializes it once,
        /// activates it, passes it the context, marks it Opening and takes focus from the previous
        /// top. Last, it announces Opening, recomputes occlusion and starts the controller's
        /// opening handler, which later calls OnWindowOpened. It returns null when no controller is
        /// available, and the new window gains focus only once its opening finishes.
        /// </summary>
        public WindowDetail OpenWindow(WindowID windowId, WindowDetail parent = null, object context = null,
            Action<WindowDetail, object> onClosedCallback = null, Action<WindowDetail> onOpenedCallback = null)
        {
            ABaseWindowController controller = GetWindowInstance(windowId);
            if (controller == null)
            {
                return null;
            }

            // The controller keeps this ID so GetParentWindowDetail can map a GameObject back to
            // its current opening.
            WindowDetail windowDetail = new WindowDetail(++_lastWindowDetailID, windowId, controller, parent);
            controller._windowDetailID = windowDetail.ID;
            if (onClosedCallback != null)
            {
                windowDetail.OnClosed += onClosedCallback;
            }
            // Kept on the detail so OnWindowClosed can remove this exact delegate; the immediate
            // flag lets a controller skip the close animation.
            windowDetail.CloseRequestHandler = (immediate, result) => CloseWindow(windowDetail, result, immediate);
            controller.OnCloseRequestSignal.AddListener(windowDetail.CloseRequestHandler);

            // With no parent, or a parent whose controller is null, the window attaches to the
            // root view.
            ViewEventBehaviour parentView = parent != null && parent.WindowController != null
                ? parent.WindowController
                : (ViewEventBehaviour)RootViewEventBehaviour;
            parentView.AddChildView(controller);

            // Read before the push; afterwards, the new window itself would be the top.
            WindowDetail previousTop = GetTopWindow(null);
            _openedWindows.Add(windowDetail);

            // A reused stored controller skips InitializeWindow on later openings; a newly created
            // one runs it once.
            if (!_initializedWindows.Contains(controller))
            {
                _initializedWindows.Add(controller);
                controller.InitializeWindow();
            }
            controller.WindowWillOpen();
            // As the last sibling, the window draws above the earlier windows under the same
            // parent.
            controller.transform.SetAsLastSibling();
            controller.gameObject.SetActive(true);
            controller.PrepareToOpenWindow(context);
            controller.State = WindowDetail.WindowState.Opening;
            if (previousTop != null && previousTop.WindowController.HasFocus)
            {
                previousTop.WindowController.HasFocus = false;
            }

            _onWindowEventSignal.Dispatch(WindowEventType.Opening, windowDetail);
            UpdateOcclusion();

            // The callback captures windowDetail, so OnWindowOpened can tell when the window was
            // closed before its opening finished.
            controller.WindowOpeningHandler(() => OnWindowOpened(windowDetail, onOpenedCallback));
            return windowDetail;
        }

        /// <summary>
        /// Searches from the top, so when the same ID is open more than once, the most recent
        /// opening is closed.
        /// </summary>
        public bool CloseWindow(WindowID windowId, object returnValue = null)
        {
            for (int i = _openedWindows.Count - 1; i >= 0; i--)
            {
                if (_openedWindows[i].WindowId == windowId)
                {
                    return CloseWindow(_openedWindows[i], returnValue);
                }
            }
            return false;
        }

        public bool CloseWindow(WindowDetail window, object returnValue = null)
        {
            return CloseWindow(window, returnValue, false);
        }

        public void CloseAllWindows()
        {
            // A copy is iterated from the top down, because a close can remove entries from
            // _openedWindows during the loop.
            List<WindowDetail> windows = new List<WindowDetail>(_openedWindows);
            for (int i = windows.Count - 1; i >= 0; i--)
            {
                CloseWindow(windows[i], null, false);
            }
        }

        public WindowDetail GetOpenedWindow(int windowDetailID)
        {
            for (int i = 0; i < _openedWindows.Count; i++)
            {
                if (_openedWindows[i].ID == windowDetailID)
                {
                    return _openedWindows[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Walks from the top, skipping Closing windows and any ID in ignoreWindows; a null array
        /// ignores none. Returns null when nothing is left.
        /// </summary>
        public WindowDetail GetTopWindow(WindowID[] ignoreWindows)
        {
            for (int i = _openedWindows.Count - 1; i >= 0; i--)
            {
                WindowDetail windowDetail = _openedWindows[i];
                if (windowDetail.WindowController.State == WindowDetail.WindowState.Closing)
                {
                    continue;
                }
                if (ignoreWindows == null || Array.IndexOf(ignoreWindows, windowDetail.WindowId) < 0)
                {
                    return windowDetail;
                }
            }
            return null;
        }

        /// <summary>
        /// Finds the nearest window controller at or above the GameObject, then its current opening
        /// by the stored ID; a closed window's old ID finds nothing and gives null.
        /// </summary>
        public static WindowDetail GetParentWindowDetail(GameObject go)
        {
            if (go == null || Instance == null)
            {
                return null;
            }
            ABaseWindowController controller = go.GetComponentInParent<ABaseWindowController>();
            return controller == null ? null : Instance.GetOpenedWindow(controller._windowDetailID);
        }

        /// <summary>
        /// While a window is already Closing, a second non-immediate request is refused with false,
        /// but an immediate one is passed to the controller's immediate close handler. The state,
        /// focus, Closing event and occlusion are updated only on the first request.
        /// </summary>
        private bool CloseWindow(WindowDetail windowDetail, object returnValue, bool immediate)
        {
            // Returns false for a detail that was never opened here or has already closed.
            if (windowDetail == null || !_openedWindows.Contains(windowDetail))
            {
                return false;
            }

            ABaseWindowController controller = windowDetail.WindowController;
            if (controller.State == WindowDetail.WindowState.Closing)
            {
                if (!immediate)
                {
                    return false;
                }
            }
            else
            {
                controller.State = WindowDetail.WindowState.Closing;
                if (controller.HasFocus)
                {
                    controller.HasFocus = false;
                }
                _onWindowEventSignal.Dispatch(WindowEventType.Closing, windowDetail);
                UpdateOcclusion();
            }

            if (immediate)
            {
                controller.WindowClosingImmediatelyHandler(() => OnWindowClosed(windowDetail, returnValue));
            }
            else
            {
                controller.WindowClosingHandler(() => OnWindowClosed(windowDetail, returnValue));
                // Without an animation controller, the end of the close animation is reported here
                // straight away.
                if (controller.AnimationController == null)
                {
                    controller.OnWindowCloseAnimationFinished();
                }
            }
            return true;
        }

        /// <summary>
        /// Ignores a window that was closed before its opening finished. Focus is given only if the
        /// window is still on top, so a window opened above it meanwhile keeps the focus.
        /// </summary>
        private void OnWindowOpened(WindowDetail windowDetail, Action<WindowDetail> onOpenedCallback)
        {
            if (!_openedWindows.Contains(windowDetail))
            {
                return;
            }

            ABaseWindowController controller = windowDetail.WindowController;
            controller.State = WindowDetail.WindowState.Opened;
            if (GetTopWindow(null) == windowDetail)
            {
                controller.HasFocus = true;
            }

            _onWindowEventSignal.Dispatch(WindowEventType.Open, windowDetail);
            UpdateOcclusion();

            if (onOpenedCallback != null)
            {
                onOpenedCallback(windowDetail);
            }
        }

        /// <summary>
        /// A false result from Remove turns a second completion into a no-op. The teardown unhooks
        /// the close delegate, detaches the view, marks the window Closed, clears occlusion, and
        /// then keeps or destroys it. It then announces Closed, hands focus to the new top if that
        /// is fully opened, and recomputes occlusion. The opener's callback runs only after all
        /// this, so it sees the updated stack.
        /// </summary>
        private void OnWindowClosed(WindowDetail windowDetail, object returnValue)
        {
            if (!_openedWindows.Remove(windowDetail))
            {
                return;
            }

            ABaseWindowController controller = windowDetail.WindowController;
            controller.OnCloseRequestSignal.RemoveListener(windowDetail.CloseRequestHandler);
            controller.RemoveFromParent();
            controller.State = WindowDetail.WindowState.Closed;
            if (controller.IsOccluded)
            {
                controller.IsOccluded = false;
            }

            ABaseWindowController stored;
            // Only the instance held in _storedWindows is kept; an extra instance created while
            // the stored one was open, or any LoadAndDestroy window, is destroyed.
            if (_storedWindows.TryGetValue(windowDetail.WindowId, out stored) && stored == controller)
            {
                controller.gameObject.SetActive(false);
            }
            else
            {
                _initializedWindows.Remove(controller);
                Destroy(controller.gameObject);
            }

            _onWindowEventSignal.Dispatch(WindowEventType.Closed, windowDetail);

            WindowDetail top = GetTopWindow(null);
            // A top window that is still Opening gets focus later, in OnWindowOpened.
            if (top != null && top.WindowController.State == WindowDetail.WindowState.Opened && !top.WindowController.HasFocus)
            {
                top.WindowController.HasFocus = true;
            }
            UpdateOcclusion();

            windowDetail.DispatchClosed(returnValue);

            // AllClosed is sent with a null detail once the stack is empty.
            if (_openedWindows.Count == 0)
            {
                _onWindowEventSignal.Dispatch(WindowEventType.AllClosed, null);
            }
        }

        /// <summary>
        /// Reuses the stored controller when it exists and is not open. Otherwise it creates a new
        /// one, storing it only when nothing is stored. If a LoadAndStore window is opened twice at
        /// once, the first opening uses the stored instance, and the second creates an unstored one
        /// that is destroyed on close.
        /// </summary>
        private ABaseWindowController GetWindowInstance(WindowID windowId)
        {
            ABaseWindowController stored;
            // Unity's overloaded null check also treats a destroyed stored controller as null, and
            // such an entry is replaced below.
            if (_storedWindows.TryGetValue(windowId, out stored) && stored != null && !IsOpened(stored))
            {
                return stored;
            }

            WindowPrefabLink link = WindowPrefabs.Find(l => l.Type == windowId);
            if (link == null)
            {
                Debug.LogErrorFormat("WindowManager: No prefab is linked to window [{0}].", windowId);
                return null;
            }

            ABaseWindowController controller = CreateWindow(link);
            if (controller != null && link.Preload != WindowPreloadSetting.LoadAndDestroy && stored == null)
            {
                _storedWindows[windowId] = controller;
            }
            return controller;
        }

        private ABaseWindowController CreateWindow(WindowPrefabLink link)
        {
            GameObject prefab = Resources.Load<GameObject>(link.PathToPrefab);
            if (prefab == null)
            {
                Debug.LogErrorFormat("WindowManager: Couldn't load prefab [{0}] of window [{1}].", link.PathToPrefab, link.Type);
                return null;
            }

            // Instantiated under WindowsParent when it is set, otherwise under the manager.
            GameObject windowObject = Instantiate(prefab, WindowsParent != null ? WindowsParent : transform);
            ABaseWindowController controller = windowObject.GetComponent<ABaseWindowController>();
            if (controller == null)
            {
                Debug.LogErrorFormat("WindowManager: Prefab [{0}] of window [{1}] has no window controller.", link.PathToPrefab, link.Type);
                Destroy(windowObject);
                return null;
            }

            // Created inactive; OpenWindow activates it when the window opens.
            windowObject.SetActive(false);
            return controller;
        }

        private bool IsOpened(ABaseWindowController controller)
        {
            for (int i = 0; i < _openedWindows.Count; i++)
            {
                if (_openedWindows[i].WindowController == controller)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Walks from the top down: a window is marked occluded when a window above it occludes the
        /// view, and the topmost occluder itself is not. With a stack of [A, B, C] where only B
        /// occludes, C and B stay unoccluded, A is occluded, and the view reports occluded.
        /// </summary>
        private void UpdateOcclusion()
        {
            bool occluded = false;
            for (int i = _openedWindows.Count - 1; i >= 0; i--)
            {
                ABaseWindowController controller = _openedWindows[i].WindowController;
                // The property is assigned only when its value actually changes.
                if (controller.IsOccluded != occluded)
                {
                    controller.IsOccluded = occluded;
                }
                if (!occluded && OccludesView(controller))
                {
                    occluded = true;
                }
            }

            if (occluded != _viewOccluded)
            {
                _viewOccluded = occluded;
                _onViewOcclusionChangeSignal.Dispatch(occluded);
            }
        }

        /// <summary>
        /// SinceOpening occludes from the start of the opening, SinceOpened only once the window is
        /// opened. Neither occludes while the window is Closing, and any other setting never
        /// occludes.
        /// </summary>
        private static bool OccludesView(ABaseWindowController controller)
        {
            switch (controller.WindowOccludesView)
            {
                case WindowOccludingView.SinceOpening:
                    return controller.State == WindowDetail.WindowState.Opening || controller.State == WindowDetail.WindowState.Opened;
                case WindowOccludingView.SinceOpened:
                    return controller.State == WindowDetail.WindowState.Opened;
                default:
                    return false;
            }
        }
    }
}
