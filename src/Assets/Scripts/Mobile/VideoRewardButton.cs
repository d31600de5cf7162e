/*
 * Offers a rewarded video, grants a MultiReward when that video completes, then swaps the video
 * button for a display of the granted currency. A click shows the video under a per-instance
 * location ID and marks the reward pending. The completion signal, filtered by that ID, generates
 * and grants the reward, sets _rewarded and clears _rewardPending. UpdateVideoButton turns these
 * two flags plus ad readiness into which child is shown, and subclasses can override the click,
 * activation and reward steps.
 */
using Assets.Scripts.Core;
using Assets.Scripts.Core.Dough;
using Assets.Scripts.Core.Dough.View;
using Assets.Scripts.Data;
using Assets.Scripts.Data.ConditionalReward;
using Assets.Scripts.Objects.LeveledCards;
using Assets.Scripts.Playfab;
using DorlaVia.Adverts;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;

namespace Assets.Scripts.Mobile {
    public class VideoRewardButton : MonoBehaviour {
        public bool AutoActivateSelfAllowed;
        public CurrencyDisplay CurrencyDisplay;
        public Button VideoButton;
        
        public GameObject DisableIfNotInteractable;
        public MultiReward MultiReward;

        protected bool onClickDisable;
        /// <summary>
        /// _rewardPending is set on click and cleared on a matching completion; _rewarded stays
        /// true until ActivateIfReady(true) clears it.
        /// </summary>
        protected bool _rewardPending;
        protected bool _rewarded;
        private string _rewardBonusVideoID;

        private void Awake() {
            // A random suffix in 0..99999 gives each instance its own location ID, such as
            // rewardBonus4217, so OnVideoCompleted ignores completions started by other buttons.
            _rewardBonusVideoID = "rewardBonus" + Random.Range(0, 100000);
        }

        protected virtual void OnEnable() {
            if (VideoButton != null) {
                VideoButton.onClick.AddListener(OnVideoClickedPure);
            }

            Singleton<AAdsManager>.Instance.OnVideoLoadedChangeSignal.AddListener(OnVideoLoaded);
            Singleton<AAdsManager>.Instance.OnRewardedVideoCompletedSignal.AddListener(OnVideoCompleted);
        }

        protected virtual void OnDisable() {
            if (VideoButton != null) {
                VideoButton.onClick.RemoveListener(OnVideoClickedPure);
            }

            // With AutoActivateSelfAllowed, the load listener stays attached while disabled, so
            // UpdateVideoButton can re-activate this object when a video becomes ready. The
            // completion listener is always removed, so a completion must arrive while the object
            // is enabled to grant anything.
            if (!AutoActivateSelfAllowed) {
                Singleton<AAdsManager>.Instance.OnVideoLoadedChangeSignal.RemoveListener(OnVideoLoaded);
            }
            Singleton<AAdsManager>.Instance.OnRewardedVideoCompletedSignal.RemoveListener(OnVideoCompleted);
        }

        private void OnDestroy() {
            if (Singleton<AAdsManager>.Instance != null) {
                Singleton<AAdsManager>.Instance.OnVideoLoadedChangeSignal.RemoveListener(OnVideoLoaded);
            }
        }
        
        /// <summary>
        /// External trigger
        /// </summary>
        /// <param name="reset">Whether to reset a bool that this reward has been already granted, and maybe allow redo</param>
        public virtual void ActivateIfReady(bool reset) {
            // Clearing _rewarded lets the video button reappear in place of the currency display
            // and allows a further reward to be earned.
            if (reset) {
                _rewarded = false;
            }
            // Passing selfActivate makes the object's own active state follow readiness and the
            // flags even when AutoActivateSelfAllowed is off.
            UpdateVideoButton(true);
        }

        public void SetInteractable(bool value) {
            if (VideoButton != null) {
                VideoButton.interactable = value;
            }
            // DisableIfNotInteractable is shown exactly when the button is interactable.
            if (DisableIfNotInteractable) {
                DisableIfNotInteractable.gameObject.SetActive(value);
            }
        }

        public virtual bool CanBeActivated() {
            // An already granted reward counts as activatable even when no video is ready.
            return Singleton<AAdsManager>.Instance.IsRewardedVideoReady || _rewarded;
        }

        /// <summary>
        /// In case of pressing, gets affected and returns true.
        /// </summary>
        protected virtual bool OnVideoClicked() {
            bool affected = false;
            SoundManager.PlaySFX(SoundModel.Instance.ButtonClick);

            // When no video is ready, only the click sound plays and false is returned. Otherwise
            // the reward is marked pending before the video is requested, and
            // ShowRewardedVideoIfReady's result becomes the return value.
            if (Singleton<AAdsManager>.Instance.IsRewardedVideoReady) {
                if (onClickDisable) {
                    SetInteractable(false);
                }
                _rewardPending = true;
                affected = Singleton<AAdsManager>.Instance.ShowRewardedVideoIfReady(_rewardBonusVideoID);

                Singleton<PlayfabManager>.Instance.PreventNextResyncOnUnpause();
            }

            return affected;
        }

        /// <summary>
        /// Does not return anything, it done to handle UnityEvents behaviour
        /// </summary>
        private void OnVideoClickedPure() {
            OnVideoClicked();
        }

        private void OnVideoLoaded(bool ready) {
            UpdateVideoButton();
        }

        protected virtual void UpdateVideoButton(bool selfActivate = false) {
            if (selfActivate || AutoActivateSelfAllowed) {
                // The object stays active when a video is ready, a reward was granted, or one is
                // pending. For example, ready false, _rewarded false and _rewardPending true keeps
                // it visible while the video plays.
                gameObject.SetActive(Singleton<AAdsManager>.Instance.IsRewardedVideoReady || _rewarded || _rewardPending);
            }
            
            // Children are swapped only on an active object. After a grant (_rewarded true, not
            // pending), the currency display replaces the video button; in every other case the
            // video button shows.
            if (gameObject.activeSelf) {
                if (_rewarded && !_rewardPending) {
                    if (VideoButton != null) {
                        VideoButton.gameObject.SetActive(false);
                    }
                    if (CurrencyDisplay != null) {
                        CurrencyDisplay.gameObject.SetActive(true);
                    }
                } else {
                    if (VideoButton != null) {
                        VideoButton.gameObject.SetActive(true);
                    }
                    if (CurrencyDisplay != null) {
                        CurrencyDisplay.gameObject.SetActive(false);
                    }
                }
            }
        }

        private void OnVideoCompleted(string locationID, bool completed) {
            // Only a completed video with this instance's ID grants anything. OnRewarded runs
            // before the flags change, and the final UpdateVideoButton then shows the currency
            // display.
            if (locationID == _rewardBonusVideoID && completed) {
                OnRewarded();
                _rewardPending = false;
                _rewarded = true;
                UpdateVideoButton();
            }
        }

        protected virtual void OnRewarded() {
            if (MultiReward == null) {
                return;
            }
            // Rewards are generated into fresh lists on each grant.
            System.Collections.Generic.List<CurrencyAmount> generatedCurrencies = new System.Collections.Generic.List<CurrencyAmount>();
            System.Collections.Generic.List<CardAmount> generatedCards = new System.Collections.Generic.List<CardAmount>();
            MultiReward.ConditionalReward.GenerateRewards(ref generatedCurrencies, ref generatedCards, true);

            // Currencies are added locally one by one and saved once, and only the first generated
            // currency is displayed, so with two currencies generated the display shows the first.
            if (generatedCurrencies.Count > 0) {
                foreach (var amount in generatedCurrencies) {
                    Currency.Instance.AddCurrencyLocal(amount);
                }
                Currency.Instance.Save();

                if (CurrencyDisplay != null) {
                    CurrencyDisplay.SetCurrency(generatedCurrencies[0]);
                }
            }
            if (generatedCards.Count > 0) {
                CardUtils.UnlockAndAddCards(generatedCards);
            }
        }
    }
}
