/*
 * Declares a manager that opens windows by ID under a parent, closes them by ID or by detail with
 * an optional return value, and broadcasts window events with their detail through a signal.
 */
using strange.extensions.signal.impl;
using UnityEngine;

namespace Assets.ExternalAssets.DorlaVia.View.Window
{
    public interface IWindowManager
    {
        Signal<WindowEventType, WindowDetail> OnWindowEventSignal { get; }

        bool CloseWindow(WindowID windowId, object returnValue = null);


        bool CloseWindow(WindowDetail window, object returnValue = null);

        /// <summary>
        /// The optional callbacks receive the window's detail; the closed callback also receives an
        /// object.
        /// </summary>
        WindowDetail OpenWindow(WindowID windowId, WindowDetail parent, object context = null,
            System.Action<WindowDetail, object> onClosedCallback = null,
            System.Action<WindowDetail> onOpenedCallback = null);
    }
}
