/*
 * A rewarded-video button that, once the video completes, grants the currency shown by its
 * CurrencyDisplay and spawns a reward card with the same currency and amount next to itself.
 * OnEnable switches the object off when CanBeActivated fails and no reward is pending.
 * CanBeActivated puts the _rewarded and hide checks in front of the base test. A click logs
 * analytics, hides the HideOnClicked objects and locks the button. OnRewarded then credits the
 * currency, logs the watch, and deactivates the object unless a reward is still pending.
 */
using Assets.Scripts.Core.Dough;
using Assets.Scripts.Core.Dough.View;
using Assets.Scripts.Utils.Analytics;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Mobile
{
    public class RewardVideoGiftCard : VideoRewardButton
    {
        public bool hide = false;
        public GameObject CurrencyRewardCardPrefab;
        public GameObject[] HideOnClicked;
        
        protected override void OnEnable()
        {
            // A pending reward keeps the object active even when CanBeActivated is false.
            if (!CanBeActivated() && !_rewardPending)
            {
                gameObject.SetActive(false);
            }
            
			base.OnEnable();
        }

        public override bool CanBeActivated()
        {
            if (_rewarded || hide)
            {
                return false;
            }
            
            return base.CanBeActivated();
        }

        protected override bool OnVideoClicked()
        {
	        bool okay = base.OnVideoClicked();
	        
	        // The click is logged only when the base click succeeded and a CurrencyDisplay is
	        // assigned; Amount is cast to int for the log.
	        if (okay && CurrencyDisplay)
	        {
		        GlobalAnalytics.LogVideoAdClicked(VideoAdWatchContext.RewardedChestGift, 0, 1, CurrencyUtils.IDToSaveID(CurrencyDisplay.CurrentCurrencyID), (int)CurrencyDisplay.Amount);
	        }
	        
            // Hiding these objects and disabling the button happen whatever the base click
            // returned.
            if (HideOnClicked != null)
            {
                for (int i = 0; i < HideOnClicked.Length; i++)
                {
                    HideOnClicked[i].SetActive(false);
                }
            }

            if (VideoButton != null)
            {
                VideoButton.interactable = false;
            }

            return okay;
        }

        protected override void OnRewarded()
        {
            base.OnRewarded();

            if (CurrencyDisplay)
            {
                Currency.Instance.AddCurrency(CurrencyDisplay.CurrentCurrencyID, CurrencyDisplay.Amount);

                if (CurrencyRewardCardPrefab != null)
                {
                    // The card goes under this object's parent with worldPositionStays false, so
                    // it takes the parent's local layout space. Its CurrencyDisplay is set to the
                    // currency and amount just granted.
                    var card = GameObject.Instantiate(CurrencyRewardCardPrefab, transform.parent, false);
                    CurrencyDisplay display = card.GetComponent<CurrencyDisplay>();
                    display.SetCurrency(CurrencyDisplay.CurrentCurrencyID, CurrencyDisplay.Amount);

                    // If the prefab also carries AfterLevelVideoReward, that component's video
                    // button is hidden and the component is disabled.
                    AfterLevelVideoReward reward = card.GetComponent<AfterLevelVideoReward>();
                    if (reward != null)
                    {
                        if (reward.VideoButton != null)
                        {
                            reward.VideoButton.gameObject.SetActive(false);
                        }
                        reward.enabled = false;
                    }
                }
                else
                {
                    Debug.LogError("No CurrencyRewardCardPrefab");
                }
            }
            else
            {
                Debug.LogError("No CurrencyDisplay");
            }

	        if (CurrencyDisplay)
	        {
		        GlobalAnalytics.LogVideoAdWatch(VideoAdWatchContext.RewardedChestGift, 0, 1, CurrencyUtils.IDToSaveID(CurrencyDisplay.CurrentCurrencyID), (int)CurrencyDisplay.Amount);
	        }
            
            // This matches the check in OnEnable: the object stays active while a reward is
            // pending.
            if (!_rewardPending)
            {
                gameObject.SetActive(false);
            }
        }
    }
}
