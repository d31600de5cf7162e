/*
 * Drives the piggy bank window, keeping its balance, claim amount and full ribbon in step with
 * PiggyBankManager through signals that it subscribes on enable and removes on disable.
 * PrepareToOpenWindow picks the free or paid break button from FreeUsesRemaining and can open a
 * tutorial over the break and claim buttons. A break can come from the free button, a store
 * purchase or a tutorial game event, and each of these goes through BreakPiggyBank. That swaps the
 * pig art and leaves only the claim button, and claiming closes the window. A rewarded video feeds
 * the bank and brings the video button back when its matching completion arrives.
 */
using Assets.ExternalAssets.DorlaVia.View.Window;
using Assets.Scripts.Core;
using Assets.Scripts.Core.Dough;
using Assets.Scripts.Core.Dough.View;
using Assets.Scripts.Data;
using Assets.Scripts.Objects;
using Assets.Scripts.Playfab;
using Assets.Scripts.Utils.Analytics;
using Assets.Scripts.Windows.Extensions;
using Assets.Scripts.Windows.Tutorial;
using DorlaVia.Adverts;
using DorlaVia.Utils;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

namespace Assets.Scripts.Windows
{
	public class PiggyBankWindowController : PuppetBaseWindowController
	{
		public Button BreakButtonPaid;
		public Button BreakButtonFree;
		public Button ClaimButton;
		public Button CloseButton;
		public Button VideoButton;
		public CurrencyDisplay BalanceDisplay;
		public CurrencyDisplay ClaimAmountDisplay;
		public GameObject PiggyDefault;
		public GameObject PiggyBroken;
		public GameObject RibbonFull;
		public TutorialTask Tutorial14;
		private bool _showingVideo;
		private const string PiggyFeedVideoID = "piggyfeed";
		/// <summary>
		/// Largest balance UpdateBalanceText has seen. It never decreases while the component
		/// lives, so the claim display keeps a balance that later drops.
		/// </summary>
		private long _claimAmount;

		void OnEnable()
		{
			if (BreakButtonPaid != null)
			{
				// Both break buttons share one handler. It only breaks while free uses remain, so
				// a click on the paid button, which PrepareToOpenWindow shows only when none
				// remain, just plays the click sound.
				BreakButtonPaid.onClick.AddListener(OnBreakButtonClicked);
			}

			if (BreakButtonFree != null)
			{
				BreakButtonFree.onClick.AddListener(OnBreakButtonClicked);
			}

			if (ClaimButton != null)
			{
				ClaimButton.onClick.AddListener(OnClaimButtonClicked);
			}

			if (CloseButton != null)
			{
				CloseButton.onClick.AddListener(OnCloseButtonClicked);
			}

			// Each enable adds one listener per signal, and OnDisable removes them, so the pair
			// must stay matched.
			Singleton<PiggyBankManager>.Instance.SignalOnPiggyBankBalanceChanged.AddListener(OnBalanceChanged);
			Singleton<PiggyBankManager>.Instance.SignalOnPiggyBankFull.AddListener(OnFullChanged);

			if (VideoButton != null)
			{
				VideoButton.onClick.AddListener(OnVideoButtonClicked);
				var text = VideoButton.GetComponentInChildren<Text>();
				if (text != null)
				{
					// The label is set once per enable, e.g. a FeedAmount of 50 shows "+50".
					text.text = "+" + Singleton<PiggyBankManager>.Instance.FeedAmount;
				}
			}

			Singleton<AAdsManager>.Instance.OnRewardedVideoCompletedSignal.AddListener(OnVideoCompleted);
		}

		void OnDisable()
		{
			if (BreakButtonPaid != null)
			{
				BreakButtonPaid.onClick.RemoveListener(OnBreakButtonClicked);
			}

			if (BreakButtonFree != null)
			{
				BreakButtonFree.onClick.RemoveListener(OnBreakButtonClicked);
			}

			if (ClaimButton != null)
			{
				ClaimButton.onClick.RemoveListener(OnClaimButtonClicked);
			}

			if (CloseButton != null)
			{
				CloseButton.onClick.RemoveListener(OnCloseButtonClicked);
			}

			Singleton<PiggyBankManager>.Instance.SignalOnPiggyBankBalanceChanged.RemoveListener(OnBalanceChanged);
			Singleton<PiggyBankManager>.Instance.SignalOnPiggyBankFull.RemoveListener(OnFullChanged);

			if (VideoButton != null)
			{
				VideoButton.onClick.RemoveListener(OnVideoButtonClicked);
			}

			Singleton<AAdsManager>.Instance.OnRewardedVideoCompletedSignal.RemoveListener(OnVideoCompleted);
		}

		private void ShowVideoButton(bool show)
		{
			if (!VideoButton) return;
			VideoButton.gameObject.SetActive(show);
		}

		public void OnVideoButtonClicked()
		{
			SoundManager.PlaySFX(SoundModel.Instance.ButtonClick);
            // The button is hidden before checking readiness so it can't be pressed twice. It
            // comes back at once if no video is ready, otherwise in OnVideoCompleted.
            ShowVideoButton(false);
            _showingVideo = true;

            bool ready = Singleton<AAdsManager>.Instance.IsRewardedVideoReady;
            
			if (ready) {
                Singleton<PlayfabManager>.Instance.PreventNextResyncOnUnpause();
                Singleton<AAdsManager>.Instance.ShowRewardedVideoIfReady(PiggyFeedVideoID);
                GlobalAnalytics.LogVideoAdClicked(VideoAdWatchContext.PiggyFeed, 0, 1, string.Empty, 0);
            }
            else
            {
                ShowVideoButton(true);
            }
		}

		private void OnVideoCompleted(string locationID, bool completed)
		{
			// Completions for other placement IDs are ignored, so they neither feed this bank nor
			// toggle the button.
			if (locationID == PiggyFeedVideoID)
			{
				// An unfinished video still restores the button but gives no feed.
				if (completed)
				{
					Singleton<PiggyBankManager>.Instance.FeedWithVideo();
				}
				ShowVideoButton(true);
			}
		}

		public void OnPurchaseComplete(Product product)
		{
			GlobalAnalytics.LogPiggyBankOpen(Singleton<PiggyBankManager>.Instance.Balance, false);
			// The validation callback only logs analytics. BreakPiggyBank below runs right away,
			// whatever the validation result.
			Singleton<PlayfabManager>.Instance.ValidatesStorePurchase(product, (bool isValid, string errorString) =>
			{
				if (isValid)
				{
					GlobalAnalytics.LogRealPayment("PiggyBankWindow", "piggyBank", product.definition.storeSpecificId, 0,
						(int)product.metadata.localizedPrice, product.metadata.isoCurrencyCode);
					// Logs _claimAmount as it stands when the callback runs.
					GlobalAnalytics.LogReward("coins", "piggy_bank", (int)_claimAmount, RewardContext.piggy_bank.ToString());
				}
				else
				{
					GlobalAnalytics.LogFakePayment("PiggyBankWindow", errorString, "piggyBank", "piggyBank", 0, 
						(int) product.metadata.localizedPrice, product.metadata.isoCurrencyCode);
			}
			});
			BreakPiggyBank();
		}

		public void OnPurchaseCompleteMiniPlay(string productID)
		{
			// This path logs the open and breaks with no store validation.
			GlobalAnalytics.LogPiggyBankOpen(Singleton<PiggyBankManager>.Instance.Balance, false);
			BreakPiggyBank();
		}

		/// <summary>
		/// Hides the tutorial window for two seconds of real time, which ignores timeScale, then
		/// shows it again.
		/// </summary>
		private IEnumerator WaitingForAnimationEnd(TutorialMainWindow window)
		{
			window.gameObject.SetActive(false);
			yield return new WaitForSecondsRealtime(2f);
			window.gameObject.SetActive(true);
		}

		public override void OnGameEvent(string eventID, out bool stopPropagation, object param = null)
		{
			// Param must be a boxed int, or the cast throws. Any value stops propagation, but only
			// 1 triggers a break.
			if ((eventID == DestroyPig.UpdateScreenID) && (param != null))
			{
				int value = (int)param;
				if (value == 1)
				{
					OnBreakButtonClicked();
					// Only the first tutorial window found is hidden.
					TutorialMainWindow[] tutorial = FindObjectsOfType(typeof(TutorialMainWindow)) as TutorialMainWindow[];
					if (tutorial.Length > 0)
					{
						StartCoroutine(WaitingForAnimationEnd(tutorial[0]));
					}
				}
				stopPropagation = true;
				return;
			}
			stopPropagation = false;
		}

		private void TutorialBtnDestroyCallback(WindowDetail wd, object context)
		{
			GlobalData.HintsData.Save();
			OnClaimButtonClicked();
		}

		private void OnBreakButtonClicked()
		{
			SoundManager.PlaySFX(SoundModel.Instance.ButtonClick);
			// True in the log marks a free open; the purchase paths pass false.
			if (Singleton<PiggyBankManager>.Instance.FreeUsesRemaining > 0)
			{
				GlobalAnalytics.LogPiggyBankOpen(Singleton<PiggyBankManager>.Instance.Balance, true);
				BreakPiggyBank();
			}
		}

		private void OnClaimButtonClicked()
		{
			// Every claim marks tutorial 14 as completed, not only claims made from the tutorial.
			GlobalData.HintsData.TutorialCompleted(new List<string> { "Tutorial14Played" });
			SoundManager.PlaySFX(SoundModel.Instance.ButtonClick);
			SoundManager.PlaySFX(SoundModel.Instance.Coins);
			// Whether free uses remain is read at claim time and passed to Claim.
			Singleton<PiggyBankManager>.Instance.Claim(Singleton<PiggyBankManager>.Instance.FreeUsesRemaining > 0);
			CloseWindow();
		}

		private void OnCloseButtonClicked()
		{
			CloseWindow();
		}

		private void OnBalanceChanged(int newBalance, int oldBalance)
		{
			UpdateBalanceText(newBalance);
		}

		private void OnFullChanged(bool isFull)
		{
			DisplayRibbonFull(isFull);
		}

		private void BreakPiggyBank()
		{
			// The listener is dropped before Break, so the balance change from breaking never
			// reaches the displays and the claim amount keeps the pre-break balance. It is added
			// again only on the next enable.
			Singleton<PiggyBankManager>.Instance.SignalOnPiggyBankBalanceChanged.RemoveListener(OnBalanceChanged);
			SoundManager.PlaySFX(SoundModel.Instance.PiggyBankBreak, false, 0.5f);
			Singleton<PiggyBankManager>.Instance.Break();
			if (PiggyDefault != null)
			{
				PiggyDefault.SetActive(false);
			}
			if (PiggyBroken != null)
			{
				PiggyBroken.SetActive(true);
			}
			if (BreakButtonFree != null)
			{
				BreakButtonFree.gameObject.SetActive(false);
			}
			if (BreakButtonPaid != null)
			{
				BreakButtonPaid.gameObject.SetActive(false);
			}
			if (ClaimButton != null)
			{
				ClaimButton.gameObject.SetActive(true);
			}
			if (CloseButton != null)
			{
				// Close is hidden after a break, so claiming is the only way out.
				CloseButton.gameObject.SetActive(false);
			}
		}

		private void UpdateBalanceText(int balance)
		{
			// E.g. opening at a balance of 120 sets the claim to 120; a later signal of 80 shows a
			// balance of 80 but a claim of 120.
			_claimAmount = MathHelper.Max(balance, _claimAmount);
			if (BalanceDisplay != null)
			{
				BalanceDisplay.SetCurrency(balance);
			}
			if (ClaimAmountDisplay != null)
			{
				ClaimAmountDisplay.SetCurrency(_claimAmount);
			}
		}

		private void DisplayRibbonFull(bool display)
		{
			if (RibbonFull != null)
			{
				RibbonFull.SetActive(display);
			}
		}

		protected internal override void PrepareToOpenWindow(object context)
		{
			var pigMan = Singleton<PiggyBankManager>.Instance;

			UpdateBalanceText(pigMan.Balance);
			if (BreakButtonPaid != null)
			{
				// Exactly one break button shows: the paid one at zero or fewer free uses, the
				// free one above zero.
				BreakButtonPaid.gameObject.SetActive(pigMan.FreeUsesRemaining <= 0);
			}
			if (BreakButtonFree != null)
			{
				BreakButtonFree.gameObject.SetActive(pigMan.FreeUsesRemaining > 0 ? true : false);
				// The tutorial opens only when it hasn't been played and the bank is full. It
				// passes this window and TutorialBtnDestroyCallback, which saves hints and then
				// claims.
				if (Tutorial14 != null && !GlobalData.HintsData.Tutorial14Played && (Singleton<PiggyBankManager>.Instance.IsFull)) {

					var objectsToAdd = new List<GameObject> { BreakButtonFree.gameObject, ClaimButton.gameObject, };
					Singleton<WindowManager>.Instance.OpenWindow(WindowID.TutorialMainWindow,
					null, new TutorialContext(Tutorial14,
						TutorialMainWindow.GetObjectTransforms(objectsToAdd),
						this, true),
						TutorialBtnDestroyCallback);
				}
			}
			DisplayRibbonFull(pigMan.IsFull);

		}

		protected internal override void OnWindowOpened()
		{
			base.OnWindowOpened();

			// The screen view is logged after the base open handling.
			GlobalAnalytics.LogNewScreen(WindowID.PiggyBankWindow.ToString(), PuppetScreenClass.Menu);
    	}
	}
}
