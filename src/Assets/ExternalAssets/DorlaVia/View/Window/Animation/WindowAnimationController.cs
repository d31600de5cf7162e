/*
 * Each Begin call cancels any running animation, writes the running state to the Animator, and
 * waits the configured duration in a coroutine. It then writes the end state and calls the
 * per-call callback before dispatching the shared signal. SetToOpenState and SetToClosedState jump
 * straight to an end state and cancel the pending finish, so an interrupted animation fires
 * neither its callback nor its signal. The _animation handle keeps at most one coroutine running.
 */
using System;
using System.Collections;
using strange.extensions.signal.impl;
using UnityEngine;

namespace Assets.ExternalAssets.DorlaVia.View.Window.Animation
{
    // Plays a window's open and close animation: sets the Animator's state parameter and reports the end
    // after the animation's duration (unscaled time, so windows animate while the game is paused).
    public class WindowAnimationController : MonoBehaviour
    {
        public Animator Animator;
        /// <summary>
        /// Name of the Animator integer parameter that receives the WindowAnimationState value; it
        /// must match a parameter of the Animator controller.
        /// </summary>
        public string StateParameter = "State";
        public float OpenDuration = 0.25f;
        public float CloseDuration = 0.25f;

        private readonly Signal _onOpenAnimationFinishedSignal = new Signal();
        private readonly Signal _onCloseAnimationFinishedSignal = new Signal();
        /// <summary>
        /// Handle of the running coroutine, null when idle; it is cleared when the coroutine is
        /// stopped or finishes.
        /// </summary>
        private Coroutine _animation;

        public Signal OnOpenAnimationFinishedSignal { get { return _onOpenAnimationFinishedSignal; } }
        public Signal OnCloseAnimationFinishedSignal { get { return _onCloseAnimationFinishedSignal; } }

        public void SetToOpenState()
        {
            StopAnimation();
            SetState(WindowAnimationState.Open);
        }

        public void SetToClosedState()
        {
            StopAnimation();
            SetState(WindowAnimationState.Closed);
        }

        public void BeginOpenAnimation(Action finishedCallback)
        {
            StopAnimation();
            _animation = StartCoroutine(Animate(WindowAnimationState.Opening, WindowAnimationState.Open, OpenDuration,
                finishedCallback, _onOpenAnimationFinishedSignal));
        }

        public void BeginCloseAnimation(Action finishedCallback)
        {
            StopAnimation();
            _animation = StartCoroutine(Animate(WindowAnimationState.Closing, WindowAnimationState.Closed, CloseDuration,
                finishedCallback, _onCloseAnimationFinishedSignal));
        }

        private IEnumerator Animate(WindowAnimationState running, WindowAnimationState end, float duration, Action finishedCallback, Signal finishedSignal)
        {
            SetState(running);
            float time = 0f;
            // A zero or negative duration skips the wait and finishes inside the Begin call.
            // Otherwise the first increment comes a frame later; 0.25 s at 60 fps takes about 15
            // frames.
            while (time < duration)
            {
                yield return null;
                time += Time.unscaledDeltaTime;
            }

            SetState(end);
            // Cleared before the callbacks, so the handle no longer names this finishing coroutine
            // if a callback begins or stops another animation.
            _animation = null;
            if (finishedCallback != null)
            {
                finishedCallback();
            }
            finishedSignal.Dispatch();
        }

        private void StopAnimation()
        {
            if (_animation != null)
            {
                StopCoroutine(_animation);
                _animation = null;
            }
        }

        private void SetState(WindowAnimationState state)
        {
            // Without an Animator, only the timing and notifications take place.
            if (Animator != null)
            {
                Animator.SetInteger(StateParameter, (int)state);
            }
        }
    }
}
