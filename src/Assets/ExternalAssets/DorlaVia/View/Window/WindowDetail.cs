/*
 * WindowManager creates one instance per opening with a new sequential ID. It hooks
 * CloseRequestHandler to the controller's close-request signal and calls DispatchClosed after the
 * window is removed from its stack.
 */
using System;

namespace Assets.ExternalAssets.DorlaVia.View.Window
{
    // One opening of a window: its id, controller, parent window and the close notification.
    public class WindowDetail
    {
        /// <summary>
        /// The manager moves a controller through these states in order: Closed, Opening, Opened,
        /// Closing, then back to Closed.
        /// </summary>
        public enum WindowState : int
        {
            Closed = 0,
            Opening = 1,
            Opened = 2,
            Closing = 3
        }

        public event Action<WindowDetail, object> OnClosed;

        /// <summary>
        /// Kept so the manager can remove this exact delegate from the controller's signal when the
        /// window closes.
        /// </summary>
        internal Action<bool, object> CloseRequestHandler;

        public WindowDetail(int id, WindowID windowId, ABaseWindowController windowController, WindowDetail parent)
        {
            ID = id;
            WindowId = windowId;
            WindowController = windowController;
            Parent = parent;
        }

        public int ID { get; private set; }
        public WindowID WindowId { get; private set; }
        public ABaseWindowController WindowController { get; private set; }
        public WindowDetail Parent { get; private set; }

        internal void DispatchClosed(object result)
        {
            if (OnClosed != null)
            {
                OnClosed(this, result);
            }
        }
    }
}
