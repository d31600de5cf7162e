/*
 * Turns a click on the attached Button into a choose-login game event that carries this
 * component's login type. The event goes through the controller of the window that contains the
 * button, and if no parent window is found the click does nothing.
 */
using Assets.ExternalAssets.DorlaVia.View.Window;
using Assets.Scripts.Mobile.PlayfabUtils;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Windows.PlayfabWindows
{
    [RequireComponent(typeof(Button))]
    public class PlayfabLoginTypeButton : MonoBehaviour
    {
        /// <summary>
        /// Set for each button; this value is the event's payload, so it decides which login path
        /// is chosen.
        /// </summary>
        public PlayfabLoginType LoginType;

        private Button _button;

        private void Awake()
        {
            _button = GetComponent<Button>();
            _button.onClick.AddListener(OnClicked);
        }

        private void OnDestroy()
        {
            _button.onClick.RemoveListener(OnClicked);
            _button = null;
        }

        private void OnClicked()
        {
            var windowDetail = WindowManager.GetParentWindowDetail(gameObject);
            windowDetail?.WindowController.PropagateGameEvent(PlayfabChooseLoginWindowController.PlayfabChooseLoginEvent, false, LoginType);
        }
    }
}
