/*
 * Adds a post-match video-ad button that gives the player the shown currency a second time.
 * Visibility is decided by CanBeActivated, which adds its own blocks on top of the base class
 * checks. A click and a completed reward are each logged to analytics, marked as a league-level
 * post-match reward when the level screen is current and as a friendly-match reward otherwise.
 */
using Assets.Scripts.Core;
using Assets.Scripts.Core.Dough;
using Assets.Scripts.Core.View.Screen;
using Assets.Scripts.Playfab;
using Assets.Scripts.Utils.Analytics;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Mobile
{
	public class AfterLevelVideoReward : VideoRewardButton
	{
        public int NumOfMatchesRequired;
		public bool hide;

		/// <summary>
		/// Blocked until ActivateIfReady has allowed auto-activation, after a reward has been
		/// given, or while hide is set.
		/// </summary>
		public override bool CanBeActivated()
		{
			if (!AutoActivateSelfAllowed || _rewarded || hide)
			{
				return false;
			}
			return base.CanBeActivated();
		}

		public override void ActivateIfReady(bool reset)
		{
            AutoActivateSelfAllowed = true;
			// Because the flag is set just before the check, the button is always made
			// interactable here.
			onClickDisable = true;
			if (onClickDisable)
				SetInteractable(true);
			base.ActivateIfReady(reset);
		}

		protected override bool OnVideoClicked()
		{
			// Analytics is logged only when the base class reports the click went through and a
			// currency display is assigned.
			bool videoClicked = base.OnVideoClicked();

			if (videoClicked && CurrencyDisplay)
			{
				GlobalAnalytics.LogVideoAdClicked(
					Game.ScreenMgr.CurrentScreenID == ScreenIDs.LEVEL_SCREEN ? VideoAdWatchContext.PostMatchReward : VideoAdWatchContext.PostFriendlyMatchReward, 
						0, 1, CurrencyUtils.IDToSaveID(CurrencyDisplay.CurrentCurrencyID), (int)CurrencyDisplay.Amount);
			}
			return videoClicked;
		}

		[ContextMenu("OnDebugRewarded")]
		public void DebugReward()
		{
			OnRewarded();
		}
		
		/// <summary>
		/// The button's game object is shown or hidden purely from CanBeActivated; the selfActivate
		/// argument is not used.
		/// </summary>
		protected override void UpdateVideoButton(bool selfActivate = false)
		{
			if (CanBeActivated())
			{
				if (VideoButton)
					VideoButton.gameObject.SetActive(true);
			}
			else
			{
				if (VideoButton)
					VideoButton.gameObject.SetActive(false);
			}
		}

		/// <summary>
		/// The display's amount is added to the player's currency again and the display then shows
		/// double: an amount of 50 adds 50 more and the display is set to 100. Logging runs after
		/// SetCurrency, so it reads whatever Amount holds after that call.
		/// </summary>
		protected override void OnRewarded()
		{
			base.OnRewarded();
			if (CurrencyDisplay)
            {
                Currency.Instance.AddCurrency(CurrencyDisplay.CurrentCurrencyID, CurrencyDisplay.Amount);
                CurrencyDisplay.SetCurrency(2L * CurrencyDisplay.Amount);
            }
			PlayfabManager.Instance.UseVideoAdDouble();
			if (CurrencyDisplay)
				GlobalAnalytics.LogVideoAdWatch(
					Game.ScreenMgr.CurrentScreenID == ScreenIDs.LEVEL_SCREEN ? VideoAdWatchContext.PostMatchReward : VideoAdWatchContext.PostFriendlyMatchReward, 0, 1, CurrencyUtils.IDToSaveID(CurrencyDisplay.CurrentCurrencyID), (int)CurrencyDisplay.Amount);
		}
	}
}
