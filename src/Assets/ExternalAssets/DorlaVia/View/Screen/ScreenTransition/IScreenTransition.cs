/*
 * Declares a screen transition that is initialized with a TransitionManager, may use up to two
 * screenshot textures, runs as a coroutine and raises a signal on completion.
 */
using Assets.ExternalAssets.DorlaVia.View.Screen.ScreenTransition.transitions.Cube;
using System.Collections;
using strange.extensions.signal.impl;
using UnityEngine;

namespace Assets.ExternalAssets.DorlaVia.View.Screen.ScreenTransition
{
    public interface IScreenTransition
    {
        Signal OnTransitionComplete { get; }
        bool UsesScreenShot1 { get; }
        bool UsesScreenShot2 { get; }
        Texture2D ScreenShot1 { get; set; }
        Texture2D ScreenShot2 { get; set; }
        void Initialize(TransitionManager manager);
        void ShowScreenOverlay(TransitionParams transitionParams = null);
        /// <summary>
        /// Returning an IEnumerator lets the transition run across several frames as a Unity
        /// coroutine.
        /// </summary>
        IEnumerator StartTransition(TransitionParams transitionParams = null);
    }
}
