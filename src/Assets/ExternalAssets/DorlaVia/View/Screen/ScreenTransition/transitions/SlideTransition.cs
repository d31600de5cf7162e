/*
 * Slides the new screenshot up from below the camera view over the old one. Two child sprites are
 * created: Slide1 for the first screenshot, and Slide2, which is drawn above it.
 * SetToPreAnimationState parks Slide2 one full view height below. StartTransition raises Slide2 to
 * the origin along AnimationCurveY over Duration, then reports completion through
 * OnAnimationComplete.
 */
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts.Core;
using Assets.Scripts.Core.ExtensionMethods;
using UnityEngine;
using Assets.ExternalAssets.DorlaVia.View.Screen.ScreenTransition.transitions.Cube;

namespace Assets.ExternalAssets.DorlaVia.View.Screen.ScreenTransition.transitions
{
    public class SlideTransition : AScreenTransition
    {
        private GameObject _slide1;
        private GameObject _slide2;

        /// <summary>
        /// Maps normalised time to slide progress; it must be assigned, since
        /// TickProgressPropertyInMaterial evaluates it every frame.
        /// </summary>
        public AnimationCurve AnimationCurveY;

        public float Duration = 0.5f;

        // Use this for initialization
        protected void Awake()
        {
            InitTransitionObjects();
        }

        public static GameObject CreateSlideTransitionObject(TransitionManager manager,
            out SlideTransition transition)
        {
            var transitionObject = new GameObject("SlideTransition");
            transition = transitionObject.AddComponent<SlideTransition>();
            transition.Initialize(manager);
            return transitionObject;
        }

        public override void Initialize(TransitionManager manager)
        {
            InitTransitionObjects();
            base.Initialize(manager);
        }

        public override Texture2D ScreenShot1
        {
            set
            {
                // Scales the slide against a 720-pixel reference height: a 1440-pixel screen gives
                // 0.5, a 720-pixel screen gives 1.
                float scale = 720f/UnityEngine.Screen.height;
                _slide1.transform.localScale = new Vector3(scale, scale);
                base.ScreenShot1 = value;
            }
        }
        
        public override Texture2D ScreenShot2
        {
            set
            {
                float scale = 720f/UnityEngine.Screen.height;
                _slide2.transform.localScale = new Vector3(scale, scale);
                base.ScreenShot2 = value;
            }
        }

        public override IEnumerator StartTransition(TransitionParams transitionParams = null)
        {
            // Two end-of-frame waits let two frames finish rendering before the slide starts.
            yield return new WaitForEndOfFrame();
            yield return new WaitForEndOfFrame();
            yield return Manager.StartCoroutine(TickProgressPropertyInMaterial(Duration));
            OnAnimationComplete();
        }

        public IEnumerator TickProgressPropertyInMaterial(float duration, bool reverseDirection = false)
        {
            var start = reverseDirection ? 1.0f : 0;
            var end = reverseDirection ? 0f : 1.0f;
            var elapsed = 0.0f;
            while (elapsed < duration)
            {
                elapsed += Manager.DeltaTime;

                // Mathf.Lerp clamps, so curve values outside 0..1, including the overshoot on the
                // last frame, stick to the ends.
                var step = Mathf.Lerp(start, end, AnimationCurveY.Evaluate(elapsed/duration));

                // The full visible height of the orthographic camera, read again each frame. With
                // orthographicSize 5 the height is 10, so step 0 puts Slide2 at y -10, step 0.5 at
                // -5 and step 1 at 0, covering Slide1.
                var height = Manager.TransitionCamera.orthographicSize*2;


                _slide2.transform.localPosition =
                    _slide2.transform.localPosition.WithY(-height + step*height);

                yield return null;
            }
        }

        public override void SetToPreAnimationState(TransitionParams transitionParams = null)
        {
            base.SetToPreAnimationState(transitionParams);
            // Matches step 0 of the tick, so the slide starts fully out of view.
            _slide2.transform.localPosition =
                _slide2.transform.localPosition.WithY(
                    -Manager.TransitionCamera.orthographicSize*2);
        }

        private void InitTransitionObjects()
        {
            // Create children objects with sprite rendered with screenshots
            _slide1 = new GameObject("Slide1");
            _slide1.transform.parent = transform;
            _slide1.transform.localPosition = Vector3.zero;
            SpriteRenderer1 = _slide1.AddComponent<SpriteRenderer>();
            SpriteRenderer1.sortingOrder = 0;

            _slide2 = new GameObject("Slide2");
            _slide2.transform.parent = transform;
            _slide2.transform.localPosition = Vector3.zero;
            SpriteRenderer2 = _slide2.AddComponent<SpriteRenderer>();
            // The higher sorting order draws Slide2 over Slide1 while they overlap.
            SpriteRenderer2.sortingOrder = 1;
        }
    }
}
