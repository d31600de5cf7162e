/*
 * Shows a localized notification in a login-choice window and turns a game event carrying a login
 * type into a signal for listeners. When the window opens, PrepareToOpenWindow takes the
 * notification term from a PlayfabChooseLoginParams context. DisplayNotification and
 * DisplayRawNotification later change or clear that text. OnGameEvent consumes
 * PlayfabChooseLoginEvent itself and passes every other event ID to the base controller.
 */
using Assets.ExternalAssets.DorlaVia.View.Window;
using Assets.Scripts.Core;
using Assets.Scripts.Core.View.Window;
using Assets.Scripts.Mobile.PlayfabUtils;
using Assets.Scripts.Playfab;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Windows.PlayfabWindows
{
    public class PlayfabChooseLoginWindowController :BaseWindowController
    {
        /// <summary>
        /// OnGameEvent matches this ID by string equality, and the sender is expected to pass a
        /// PlayfabLoginType as the event parameter.
        /// </summary>
        public static string PlayfabChooseLoginEvent =  "PlayfabChooseLoginEvent";

        [Header("Window settings")]
        public I2.Loc.Localize Notification;

        public Signal<PlayfabLoginType> OnLoginMethodChosenSignal = new Signal<PlayfabLoginType>();


        /// <summary>
        /// A non-empty term is shown through localization. A null or empty term clears the Text
        /// component on the same object directly, so the Localize component keeps its previous
        /// Term.
        /// </summary>
        public void DisplayNotification(string term)
        {
            if (!string.IsNullOrEmpty(term))
            {
                if (Notification != null)
                {
                    Notification.Term = term;
                }
            }
            else
            {
                if (Notification != null)
                {
                    Text comp = Notification.GetComponent<Text>();
                    if (comp != null)
                    {
                        comp.text = string.Empty;
                    }
                }
            }
        }

       
        /// <summary>
        /// The string is written as given, with no term lookup.
        /// </summary>
        public void DisplayRawNotification(string notification)
        {
            if (Notification != null)
            {
                Text comp = Notification.GetComponent<Text>();
                if (comp != null)
                {
                    comp.text = notification;
                }
            }
        }

        protected internal override void PrepareToOpenWindow(object context)
        {
            base.PrepareToOpenWindow(context);
            if (Notification != null)
            {
                // A context of any other type, or null, leaves the term that was set in the
                // inspector.
                var parameters = context as PlayfabChooseLoginParams;
                if (parameters != null)
                {
                    Notification.Term = parameters.Term;
                }
            }
           
        }

        public override void OnGameEvent(string eventID, out bool stopPropagation, object param = null)
        {
            if (eventID == PlayfabChooseLoginEvent)
            {
                // The event is consumed even when param is not a PlayfabLoginType, in which case
                // nothing is dispatched.
                stopPropagation = true;
                if (param is PlayfabLoginType)
                {
                    OnLoginMethodChosenSignal.Dispatch((PlayfabLoginType)param);
                }
            }
            else
            {
                base.OnGameEvent(eventID, out stopPropagation, param);
            }
        }
    }

    /// <summary>
    /// Carries the localization term that PrepareToOpenWindow shows when the window opens.
    /// </summary>
    public class PlayfabChooseLoginParams
    {
        public string Term;

        public PlayfabChooseLoginParams(string term)
        {
            Term = term;
        }

    }
}
