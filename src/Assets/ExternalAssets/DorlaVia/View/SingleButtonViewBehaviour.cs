/*
 * Passes a Unity UI Button's clicks on to OnClickEvent subscribers, holding its click listener
 * only while the component is enabled.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.ExternalAssets.DorlaVia.View
{
    /// <summary>
    /// A view with one button; a click is passed on through OnClickEvent.
    /// </summary>
    public class SingleButtonViewBehaviour : MonoBehaviour
    {
        public Button Button;

        public event Action OnClickEvent;

        /// <summary>
        /// Paired with OnDisable, so re-enabling adds no second listener and a disabled view passes
        /// on no clicks. Overrides must call the base method, or the listener is never added.
        /// </summary>
        protected virtual void OnEnable()
        {
            if (Button != null)
            {
                Button.onClick.AddListener(OnButtonClick);
            }
        }

        protected virtual void OnDisable()
        {
            if (Button != null)
            {
                Button.onClick.RemoveListener(OnButtonClick);
            }
        }

        private void OnButtonClick()
        {
            if (OnClickEvent != null)
            {
                OnClickEvent();
            }
        }
    }
}
