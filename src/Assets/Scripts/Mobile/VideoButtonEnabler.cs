/*
 * Keeps a button in step with whether the ad manager has a rewarded video ready. Depending on
 * WhenUnavailable, it hides an object, toggles interactability, swaps a localized term and its
 * color, or does both of the last two. Awake resolves the button and subscribes Refresh to the
 * manager's video-loaded signal for the object's whole life. OnEnable attaches the click handler
 * and refreshes at once, while OnDisable detaches only the click handler.
 */
using System;
using Assets.Scripts.Core;
using Assets.Scripts.Data;
using Assets.Scripts.Utils.I2Utils;
using I2.Loc;
using DorlaVia.Adverts;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Mobile {
    public class VideoButtonEnabler : MonoBehaviour {
        public enum Behaviour {
            /// <summary>
            /// Deactivates the object, does not change content
            /// </summary>
            Hide,
            /// <summary>
            /// Uninteractible only, does not change content
            /// </summary>
            Uninteractible,
            /// <summary>
            /// Uninteractible + change LOC term
            /// </summary>
            UninteractibleAndChangeText,
            /// <summary>
            /// Change LOC term only, ignore interactible component
            /// </summary>
            ChangeText
        }
        public Behaviour WhenUnavailable = Behaviour.Hide;

        [Space(10f)]
        public Button DifferentRootButton;

        [Space(10f)]
        public GameObject DifferentRootObject;

        [Space(10f)]
        public Localize Localize;
        public I2ColoredTermSelector AvailableTerm;
        public I2ColoredTermSelector UnavailableTerm;

        private Button _button;

        /// <summary>
        /// The button comes from DifferentRootButton when set, otherwise from a Button on this
        /// object. OnEnable and the interactable modes use _button directly, so one of the two must
        /// exist.
        /// </summary>
        private void Awake() {
            if (DifferentRootButton != null) {
                _button = DifferentRootButton;
            } else {
                _button = GetComponent<Button>();
            }
            // Subscribed here rather than in OnEnable and removed only in OnDestroy. In Hide mode,
            // an object that Refresh has deactivated therefore still hears the signal and is
            // re-activated when a video becomes ready.
            Singleton<AAdsManager>.Instance.OnVideoLoadedChangeSignal.AddListener(Refresh);
        }

        private void OnEnable() {
            _button.onClick.AddListener(OnBtnClicked);
            // Applies the current readiness on every enable instead of waiting for the next
            // video-loaded signal.
            Refresh(Singleton<AAdsManager>.Instance.IsRewardedVideoReady);
        }

        private void OnDisable() {
            _button.onClick.RemoveListener(OnBtnClicked);
        }

        private void OnDestroy() {
            // Unsubscribes only while the manager instance still exists.
            if (Singleton<AAdsManager>.Instance != null) {
                Singleton<AAdsManager>.Instance.OnVideoLoadedChangeSignal.RemoveListener(Refresh);
            }
        }
        
        /// <summary>
        /// Every branch reads IsRewardedVideoReady from the manager instead of the ready argument,
        /// so any call reflects current readiness. Each mode sets state in both directions: in
        /// UninteractibleAndChangeText, a false readiness sets interactable to false and applies
        /// UnavailableTerm's term and color to the Text on the Localize object.
        /// </summary>
        private void Refresh(bool ready) {
            switch (WhenUnavailable) {
                case Behaviour.Hide:
                    // Hide toggles DifferentRootObject when one is given, otherwise this object
                    // itself.
                    if (DifferentRootObject != null) {
                        DifferentRootObject.SetActive(Singleton<AAdsManager>.Instance.IsRewardedVideoReady);
                    } else {
                        gameObject.SetActive(Singleton<AAdsManager>.Instance.IsRewardedVideoReady);
                    }
                    break;
                case Behaviour.Uninteractible:
                    _button.interactable = Singleton<AAdsManager>.Instance.IsRewardedVideoReady;
                    break;
                case Behaviour.ChangeText:
                    // The term swap is skipped when Localize is unset, and AvailableTerm and
                    // UnavailableTerm are then not touched.
                    if (Localize != null) {
                        if (Singleton<AAdsManager>.Instance.IsRewardedVideoReady) {
                            Localize.Term = AvailableTerm.Term;
                            AvailableTerm.UpdateColor(Localize.GetComponent<Text>());
                        } else {
                            Localize.Term = UnavailableTerm.Term;
                            UnavailableTerm.UpdateColor(Localize.GetComponent<Text>());
                        }
                    }
                    break;
                case Behaviour.UninteractibleAndChangeText:
                    _button.interactable = Singleton<AAdsManager>.Instance.IsRewardedVideoReady;
                    if (Localize != null) {
                        if (Singleton<AAdsManager>.Instance.IsRewardedVideoReady) {
                            Localize.Term = AvailableTerm.Term;
                            AvailableTerm.UpdateColor(Localize.GetComponent<Text>());
                        } else {
                            Localize.Term = UnavailableTerm.Term;
                            UnavailableTerm.UpdateColor(Localize.GetComponent<Text>());
                        }
                    }
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Re-reads readiness on each click and applies it to interactable in every mode, including
        /// Hide and ChangeText. A button pressed after the video became unavailable therefore turns
        /// non-interactive.
        /// </summary>
        private void OnBtnClicked() {
            _button.interactable = Singleton<AAdsManager>.Instance.IsRewardedVideoReady;
        }
    }
}
