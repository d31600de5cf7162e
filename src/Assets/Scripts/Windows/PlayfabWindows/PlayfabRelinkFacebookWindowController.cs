/*
 * Offers two ways to resolve a Facebook relink and closes the window with the matching
 * PlayfabFBLinkPreference as its result. Both buttons are wired in Awake and unwired in OnDestroy,
 * so both fields must be assigned before Awake runs or a null reference is thrown.
 */
using Assets.Scripts.Core.View.Window;
using UnityEngine.UI;

namespace Assets.Scripts.Windows.PlayfabWindows
{
    public class PlayfabRelinkFacebookWindowController : BaseWindowController
    {
        public Button UseFBAccountButton;
        public Button LinkThisAccountButton;

        protected override void Awake()
        {
            base.Awake();

            UseFBAccountButton.onClick.AddListener(OnUseExistingClicked);
            LinkThisAccountButton.onClick.AddListener(OnLinkNewClicked);
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();

            // These calls undo the AddListener calls in Awake, so destroying the window leaves
            // neither button holding a handler that points at it.
            UseFBAccountButton.onClick.RemoveListener(OnUseExistingClicked);
            LinkThisAccountButton.onClick.RemoveListener(OnLinkNewClicked);
        }

        private void OnUseExistingClicked()
        {
            CloseWindow(PlayfabFBLinkPreference.UseExistingFBGame);
        }

        private void OnLinkNewClicked()
        {
            CloseWindow(PlayfabFBLinkPreference.LinkNewGameToFB);
        }
    }
}
