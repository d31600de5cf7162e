/*
 * Declares an internal window view that holds its WindowDetail, closes with or without a result,
 * is told when its open and close animations finish, and can be hidden or shown.
 */
using UnityEngine;

namespace Assets.ExternalAssets.DorlaVia.View.Window
{
    internal interface IWindowController : IViewEventBehavior
    {
        WindowDetail WindowDetail { get; set; }
        void OnWindowClosed(System.Action closingFinishedCallback);
        void CloseWindow(object result);
        void CloseWindow();
        void OnWindowCloseAnimationFinished();
        void OnWindowOpenAnimationFinished();

        void Hide();
        void Show();
    }
}
