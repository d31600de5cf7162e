/*
 * Declares the callbacks a screen receives, from initialization and preparation with arguments
 * through opening, readiness and closing, plus read-only flags for occlusion, activation and
 * focus.
 */
using UnityEngine;

namespace Assets.ExternalAssets.DorlaVia.View.Screen
{
    public interface IScreenController : IViewEventBehavior
    {
        void InitializeScreen();

        /// <summary>
        /// The params array lets callers pass any number of arguments, including none.
        /// </summary>
        void PrepareScreen(params object[] list);

        void OnScreenActivationChange(bool activated);

        void OnScreenOcclusionChange(bool occluded);
        void OnScreenFocusChange(bool hasFocus);
        void OnScreenOpened();
        void OnScreenReady();
        void OnScreenClosing();

        bool IsOccluded { get; }
        bool IsActivated { get; }
        bool HasFocus { get; }      
    }
}
