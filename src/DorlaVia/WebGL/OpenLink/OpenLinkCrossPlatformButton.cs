/*
 * Opens the inherited link when the button is pressed and, if enabled, reports the click through
 * one signal shared by every button instance. Listeners get that signal through OnLinkClicked,
 * which creates it on first read, so clicks before anyone reads it report nothing.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using strange.extensions.signal.impl;
using Assets.ExternalAssets.DorlaVia.EditorUtils.EditorAtributes;
namespace DorlaVia.WebGL.OpenLink
{
    public class OpenLinkCrossPlatformButton : OpenLinkCrossPlatform, IPointerDownHandler
    {
        public bool ClickEnabled = true;
        public bool SendAnalyticsOnClick;
        [ConditionalHide("SendAnalyticsOnClick")]
        public string LinkID;

        /// <summary>
        /// Static, so every button dispatches on the same signal.
        /// </summary>
        protected static Signal<string> _onLinkClicked;

        public virtual void OnPointerDown(PointerEventData eventData)
        {
            if (ClickEnabled)
            {
                OpenLink();
            }

            if (SendAnalyticsOnClick)
            {
                // A null or empty LinkID falls back to the link address itself.
                AnalyticsLog(string.IsNullOrEmpty(LinkID) ? Link : LinkID);
            }
        }

        protected virtual void AnalyticsLog(string linkOrID)
        {
            if (_onLinkClicked != null)
            {
                _onLinkClicked.Dispatch(linkOrID);
            }
        }

        public Signal<string> OnLinkClicked
        {
            get
            {
                if (_onLinkClicked == null)
                {
                    _onLinkClicked = new Signal<string>();
                }

                return _onLinkClicked;
            }
        }
    }
}
