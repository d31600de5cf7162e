/*
 * Moves a UI RectTransform to a target point over a set time, swelling and then shrinking its
 * scale, and signals when it arrives and when it is done. The static Tween adds the component and
 * fills in its settings. Unity's Start then records the current position and scale and runs the
 * coroutine. Positions are kept in the viewport coordinates of the first camera and converted to
 * world space every frame. All timing uses unscaled real time, so the tween still runs while the
 * time scale is zero.
 */
using System.Collections;
using strange.extensions.signal.impl;
using UnityEngine;
 
namespace Assets.Scripts.Utils
{
    public class GUIPositionTweener : MonoBehaviour 
    {
        /// <summary>
        /// Length in seconds; at 0 or less the loop never runs and the element jumps straight to
        /// the target.
        /// </summary>
        public float Duration = 0.5f;
        /// <summary>
        /// Added to the starting scale at the tween's midpoint and weighted by a parabola that is 0
        /// at both ends.
        /// </summary>
        public float ScaleIncrease = 0.5f;
        public float WaitForSecondsAfterReachingDestination;
	
        public float Delay;

        private RectTransform _rectTransform;
        private Vector3 _targetPosInViewport;
        private Vector3 _currentPosInViewport;
        private Vector3 _startingScale = Vector3.one;

        /// <summary>
        /// Dispatched in order: destination reached when the element lands on the target, then
        /// finished after the optional wait.
        /// </summary>
        private readonly Signal _signalOnDestinationReached = new Signal();
        private readonly Signal _signalOnFinished = new Signal();


        public Vector3 TargetPosInViewport
        {
            get { return _targetPosInViewport; }
            set { _targetPosInViewport = value; }
        }

        /// <summary>
        /// Values pass through the camera's WorldToViewportPoint, so this takes a world-space
        /// position such as RectTransform.position.
        /// </summary>
        public Vector3 TargetPosInScreenSpace
        {
            get { return ViewportToWorldPoint(_targetPosInViewport); }
            set { _targetPosInViewport = WorldToViewportPoint(value); }
        }

        public Signal SignalOnDestinationReached
        {
            get { return _signalOnDestinationReached; }
        }

        public Signal SignalOnFinished
        {
            get { return _signalOnFinished; }
        }

        /// <summary>
        /// Start runs after the static Tween has assigned _rectTransform and the target, so the
        /// settings are read here; a tweener placed by hand falls back to its own RectTransform.
        /// </summary>
        private void Start()
        {
            if (_rectTransform == null)
            {
                _rectTransform = GetComponent<RectTransform>();
            }

            _currentPosInViewport = WorldToViewportPoint(_rectTransform.position);
            _startingScale = _rectTransform.localScale;

            StartCoroutine(Tween());
        }

        private IEnumerator Tween()
        {
            if (Delay > 0)
            {
                // During the delay the element is parked at viewport (2, 2), outside the 0..1
                // visible area, so it is off screen.
                _rectTransform.position = ViewportToWorldPoint(new Vector3(2f, 2f));

                yield return new WaitForSecondsRealtime(Delay);
            }

            float tLast = 0;
            float timer = 0;
            while (timer < Duration)
            {
                float t = CubicInterp(timer);

                // Covers this frame's share of the remaining eased curve, (t - tLast) / (1 -
                // tLast), so no start point is stored and a target changed mid-tween is still
                // reached; e.g. tLast 0.5 and t 0.75 move half the remaining distance.
                _currentPosInViewport = Vector3.Lerp(_currentPosInViewport, _targetPosInViewport, (t - tLast) / (1f - tLast));
                _rectTransform.position = ViewportToWorldPoint(_currentPosInViewport);
                _rectTransform.localScale = _startingScale + ScaleIncrease * GetScaleOffsetAtTime(timer) * Vector3.one;

                tLast = t;

                yield return null;

                // Time is advanced after the yield, so the first frame runs at timer 0.
                timer += Time.unscaledDeltaTime;
            }

            // Snaps to the exact target and the original scale, because the last frame's t stays
            // below 1.
            _rectTransform.position = ViewportToWorldPoint(_targetPosInViewport);
            _rectTransform.localScale = _startingScale;

            _signalOnDestinationReached.Dispatch();

            // One frame passes between the two signals.
            yield return null;

            if (WaitForSecondsAfterReachingDestination > 0)
            {
                _rectTransform.position = ViewportToWorldPoint(new Vector3(2f, 2f));

                yield return new WaitForSecondsRealtime(WaitForSecondsAfterReachingDestination);
            }

            _signalOnFinished.Dispatch();
        }

        /// <summary>
        /// Parabola that is 0 at time 0 and at Duration and 1 at half Duration; e.g. Duration 0.5
        /// and time 0.125 give 1 - 0.015625 / 0.0625 = 0.75.
        /// </summary>
        private float GetScaleOffsetAtTime(float time)
        {
            float t = 0.5f * Duration;

            float x = time - t;

            return 1f - x * x / (t * t);
        }

        /// <summary>
        /// Maps 0..Duration onto 0..1 with a cubic that is steep at both ends and flat in the
        /// middle; x runs from -1 to 1, so time Duration / 4 gives x -0.5 and (-0.125 + 1) / 2 =
        /// 0.4375.
        /// </summary>
        private float CubicInterp(float time)
        {
            float x = 2f * time / Duration - 1f;
            return (x * x * x + 1f) / 2f;
        }

        private static Vector3 ViewportToWorldPoint(Vector3 pos)
        {
            // Uses the first camera whenever any camera exists, not necessarily Camera.main; with
            // no camera the point passes through unchanged.
            Camera cameraMain = (Camera.main || Camera.allCamerasCount > 0) ? Camera.allCameras[0] : null;

            if (cameraMain != null)
            {
                return cameraMain.ViewportToWorldPoint(pos);
            }

            return pos;
        }

        private static Vector3 WorldToViewportPoint(Vector3 pos)
        {
            Camera cameraMain = (Camera.main || Camera.allCamerasCount > 0) ? Camera.allCameras[0] : null;

            if (cameraMain != null)
            {
                return cameraMain.WorldToViewportPoint(pos);
            }

            return pos;
        }

        /// <summary>
        /// Returns null without adding a component when rectTransform is null. The target is
        /// converted with the camera available at call time, and the tween starts on the
        /// component's Start, so changes made to the returned tweener before then still apply.
        /// </summary>
        public static GUIPositionTweener Tween(RectTransform rectTransform, Vector3 targetPositionInScreenSpace, float duration = 0.5f, float scaleIncrease = 2f, float waitForSecondsAfterReachingDestination = 0f)
        {
            if (rectTransform == null) return null;

            GUIPositionTweener positionTweater = rectTransform.gameObject.AddComponent<GUIPositionTweener>();

            positionTweater._rectTransform = rectTransform;
            positionTweater.Duration = duration;
            positionTweater.ScaleIncrease = scaleIncrease;
            positionTweater.TargetPosInScreenSpace = targetPositionInScreenSpace;
            positionTweater.WaitForSecondsAfterReachingDestination = waitForSecondsAfterReachingDestination;

            return positionTweater;
        }
    }
}
