/*
 * Shows a localized label describing Facebook login state by setting a term on the Localize
 * component required on the same object. Each state-change signal and the call in Awake map
 * FacebookManager's state to one of four term selectors: uninitialized and initializing both show
 * Unavailable, and the other three states each have their own term. The listener is added in Awake
 * and removed in OnDestroy, so the label updates while the object is disabled too.
 */
using System;
using Assets.Scripts.Utils.I2Utils;
using I2.Loc;
using UnityEngine;

namespace Assets.Scripts.Mobile.Facebook
{
    [RequireComponent(typeof(Localize))]
    public class FacebookLoginStateDisplay : MonoBehaviour
    {
        [Header("Terms")]
        public I2TermSelector Unavailable;
        public I2TermSelector LoggedOut;
        public I2TermSelector LoggingIn;
        public I2TermSelector LoggedIn;

        private Localize _localize;

        #region Unity Events

        private void Awake()
        {
            // Guaranteed to be found because RequireComponent puts a Localize on the same object.
            _localize = GetComponent<Localize>();

            FacebookManager.OnStateChangeSignal.AddListener(OnStateChange);
            // Sets the label at once so it reflects the state Facebook is in when this object
            // wakes.
            ForceUpdate();
        }

        protected virtual void OnDestroy()
        {
            // The listener goes first so a state change cannot reach the cleared _localize
            // reference.
            FacebookManager.OnStateChangeSignal.RemoveListener(OnStateChange);
            _localize = null;
        }

        public void ForceUpdate()
        {
            OnStateChange();
        }

        #endregion

        #region Private

        /// <summary>
        /// Two states map to the Unavailable term, so a user sees the same text while Facebook is
        /// uninitialized and while it initializes. A state outside the five listed throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        private void OnStateChange()
        {
            switch (FacebookManager.GetState())
            {
                case FacebookState.Uninitialized:
                    _localize.SetTerm(Unavailable.Term);
                    break;
                case FacebookState.Initializing:
                    _localize.SetTerm(Unavailable.Term);
                    break;
                case FacebookState.Initialized:
                    _localize.SetTerm(LoggedOut.Term);
                    break;
                case FacebookState.LoggingIn:
                    _localize.SetTerm(LoggingIn.Term);
                    break;
                case FacebookState.LoggedIn:
                    _localize.SetTerm(LoggedIn.Term);
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        #endregion
    }
}
