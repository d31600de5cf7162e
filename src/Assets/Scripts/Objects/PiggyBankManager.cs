/*
 * Keeps a persistent piggy bank that fills with a share of the coins the player spends and pays
 * out on claim. OnEnable subscribes to the currency's coin-change signal. Each negative change
 * adds the spent amount times a multiplier that falls as the balance grows, and also shows the
 * piggy bank button on the top window unless it is suppressed. Balance and free uses live in
 * CampaignGlobalData, and capacity stays small until the free use is consumed. Claim pays the
 * balance into the player's coins, resets it to the initial deposit and uses up a free use.
 */
using Assets.ExternalAssets.DorlaVia.View.Window;
using Assets.Scripts.Core;
using Assets.Scripts.Core.Dough;
using static Assets.Scripts.Data.GlobalData;
using Assets.Scripts.Graphic.Buttons;
using Assets.Scripts.Playfab;
using Assets.Scripts.Utils.Analytics;
using strange.extensions.signal.impl;
using System;
using System.Linq;
using UnityEngine;

namespace Assets.Scripts.Objects
{
    public class PiggyBankManager : Singleton<PiggyBankManager>
    {
        public GameObject                           PiggyBankButtonPrefab;
        [SerializeField]
        private WindowID[]                          _ignoreWindows;
        [SerializeField]
        private WindowID[]                          _doNotShowPiggyBankInWindows;

        /// <summary>
        /// Suppression counter: each true assignment to IsSupressedSemaphor adds one and each false
        /// assignment removes one.
        /// </summary>
        private int                                 _suppressed;

        [SerializeField]
        private int                                 _initialDeposit                             = 1000;
        [SerializeField, Tooltip("Initial rate at which the piggy bank gets coins (percentage of coins received from matches, shop, ...)")]
        private float                               _maxIncomeMultiplier                        = 2;
        [SerializeField, Tooltip("Eventual rate at which the piggy bank gets coins (percentage of coins received from matches, shop, ...)")]
        private float                               _minIncomeMultiplier                        = 0.1f;
        [SerializeField, Range(0, 1)]
        private float                               _ratioLowestBalanceWithMinIncome            = 0.8f;
        public int                                  FeedAmount                                  = 100;

        [Header("Capacity")]
        [SerializeField]
        private int                                 _capacity                                   = 1000000;
        [SerializeField, Tooltip("Capacity before the player consumes their free use.")]
        private int                                 _firstUseCapacity                           = 1500;

        public int                                  InitialDeposit {
                                                    get {
                                                        return _initialDeposit;
                                                    }
                                                }

        public int                                  Capacity {
                                                    get {
                                                        // While a free use remains, the smaller first-use
                                                        // capacity applies: 1500 by default instead of
                                                        // 1,000,000.
                                                        return FreeUsesRemaining > 0 ? _firstUseCapacity : _capacity;
                                                    }
                                                }

        public bool                                 IsFull {
                                                    get {
                                                        return Balance >= Capacity;
                                                    }
                                                }

        public int                                  FreeUsesRemaining {
                                                    get {
                                                        return CampaignGlobalData.PiggyBankFreeUsesRemaining;
                                                    }
                                                }

        /// <summary>
        /// Writes are saved at once, but only when the value actually changes.
        /// </summary>
        public int                                  Balance {
                                                    get {
                                                        return CampaignGlobalData.PiggyBankBalance;
                                                    }
                                                    set {
                                                        if (value != CampaignGlobalData.PiggyBankBalance) {
                                                            CampaignGlobalData.PiggyBankBalance = value;
                                                            CampaignGlobalDS.Save();
                                                        }
                                                    }
                                                }

        public bool                                 IsSupressedSemaphor {
                                                    get {
                                                        return _suppressed > 0;
                                                    }
                                                    // Calls nest, so two true assignments need two false
                                                    // ones before the button shows again. An unmatched
                                                    // false logs an error but still decrements, and
                                                    // while the counter is negative the getter reports
                                                    // not suppressed.
                                                    set {
                                                        if (value) {
                                                            _suppressed++;
                                                        }
                                                        else {
                                                            if (_suppressed <= 0) {
                                                                Debug.LogError("PiggyBank: Setting PiggyBank to not suppressed without first setting it to suppressed.");
                                                            }
                                                            _suppressed--;
                                                        }
                                                    }
                                                }

        public Signal<bool>                         SignalOnPiggyBankFull {
                                                    get {
                                                        return _signalOnPiggyBankFull;
                                                    }
                                                }

        public Signal<int, int>                     SignalOnPiggyBankBalanceChanged {
                                                    get {
                                                        return _signalOnPiggyBankBalanceChanged;
                                                    }
                                                }

        /// <summary>
        /// Moves from the max to the min multiplier as the balance nears
        /// _ratioLowestBalanceWithMinIncome of the full _capacity, not of Capacity. Lerp clamps, so
        /// at or above that point the minimum holds. With the defaults the floor is reached at
        /// 800,000 coins, and a balance of 400,000 gives Lerp(2, 0.1, 0.5) = 1.05.
        /// </summary>
        private float IncomeMultiplier {
            get {
                float percentage = (float)Balance / (_ratioLowestBalanceWithMinIncome * _capacity);
                return Mathf.Lerp(_maxIncomeMultiplier, _minIncomeMultiplier, percentage);
            }
        }

        private readonly Signal<bool>               _signalOnPiggyBankFull                      = new Signal<bool>();
        private readonly Signal<int, int>           _signalOnPiggyBankBalanceChanged            = new Signal<int, int>();

        // === Monobehaviour ==================================================

        private void OnEnable() {
            // It is possible that the capacity was lowered discretely (i.e. in a version update). Consequently, we need to make sure that we do not overshoot that new capacity.
            if (Balance > Capacity) {
                // Assigning through Balance also saves the clamped value.
                Balance = Capacity;
            }

            Currency.Instance.SignalOnCoinsChange.AddListener(OnCoinsChanged);
        }

        private void OnDisable() {
            // The null check lets disabling go ahead when no currency instance exists.
            if (Currency.Instance != null) {
                Currency.Instance.SignalOnCoinsChange.RemoveListener(OnCoinsChanged);
            }
        }

        // === Methods ========================================================

        // Adds coins to the banks coin current balance.
        public void AddCoins(int amount, bool shouldCommitImmediately = true) {
            // Negative amounts are ignored; zero still dispatches a balance change.
            if (amount < 0) {
                return;
            }
            bool wasFull = false;
            int previousBalance = Balance;

            int balance = Balance + amount;
            // Only an overshoot counts as filling. With capacity 1500 and balance 1400, adding 200
            // clamps to 1500 and dispatches the change (1500, 1400) and then full with true, while
            // adding exactly 100 reaches 1500 without the full signal.
            if (balance > Capacity) {
                balance = Capacity;
                wasFull = true;
            }
            Balance = balance;
            
            // Notify any listeners that the piggy's balance has changed
            SignalOnPiggyBankBalanceChanged.Dispatch(balance, previousBalance);

            if (wasFull)
            {
                SignalOnPiggyBankFull.Dispatch(IsFull);
            }
        }

        /// <summary>
        /// Video reward path: logs the ad watch, adds FeedAmount subject to the same capacity
        /// clamp, then reports completion to PlayFab.
        /// </summary>
        public void FeedWithVideo () {
            GlobalAnalytics.LogVideoAdWatch(VideoAdWatchContext.PiggyFeed, 0, 1, string.Empty, 0);
            AddCoins(FeedAmount);
            PlayfabManager.Instance.PigVideoCompleted();
        }

        // Return if the free use is still available
        public bool ConsumeFreeUse() {
            // Returns true only when a free use was actually taken; this method never takes the
            // count below zero.
            if (FreeUsesRemaining <= 0) {
                return false;
            }

            CampaignGlobalData.PiggyBankFreeUsesRemaining--;
            CampaignGlobalData.Save();

            return true;
        }

        /// <summary>
        /// Reuses the full signal with false so listeners can treat the bank as no longer full; the
        /// balance itself is not changed.
        /// </summary>
        public void Break() {
            SignalOnPiggyBankFull.Dispatch(false);
        }

        // Adds the current value of the piggybank to the players balance.
        public void Claim(bool free) {
            // The server is told the balance before anything changes locally.
            PlayfabManager.Instance.PigClaim(Balance, free);

            // Removing the listener around the payout keeps the coin change it causes from
            // reaching OnCoinsChanged; the listener is added back after saving.
            Currency.Instance.SignalOnCoinsChange.RemoveListener(OnCoinsChanged);
            Currency.Instance.AddCurrencyLocal(CurrencyID.Coins, Balance);
            Currency.Instance.Save();
            Currency.Instance.SignalOnCoinsChange.AddListener(OnCoinsChanged);
            ResetToInitialValue();
            // Runs on every claim whatever free is; once no uses remain it does nothing, and
            // Capacity switches to the full value.
            ConsumeFreeUse();
        }

        private void ResetToInitialValue() {
            Balance = _initialDeposit;
        }

        private void OnCoinsChanged(long balance, long difference, Vector3 pos) {
            // Get a percentage of all coins spend
            if(difference < 0) {
                // The button appears on each spend unless suppressed, but income is added either
                // way.
                if (!IsSupressedSemaphor) {
                    DisplayPiggyBankButton();
                }
                // With defaults, spending 200 coins at a balance of 1000 gives 1000 / 800,000 =
                // 0.00125, a multiplier of about 1.9976, and 200 × 1.9976 rounds to 400 coins.
                AddCoins(Mathf.RoundToInt(IncomeMultiplier * Mathf.Abs(difference)));
            }
        }

        /// <summary>
        /// Finds the top window not listed in _ignoreWindows and puts the button under its
        /// Content/Foreground child, logging and stopping if either child is missing.
        /// </summary>
        private void DisplayPiggyBankButton() {
            if (Game.WindowMgr == null) {
                return;
            }

            WindowDetail topVisibleWindow = Game.WindowMgr.GetTopWindow(_ignoreWindows);
            if (topVisibleWindow == null || _doNotShowPiggyBankInWindows.Contains(topVisibleWindow.WindowId)) {
                return;
            }

            Transform contentTransform = topVisibleWindow.WindowController.transform.Find("Content");
            if (contentTransform == null) {
                Debug.LogError("PiggyBankManager: Window " + topVisibleWindow.WindowId + " does not contain a child named 'Content'");
                return;
            }

            Transform foregroundTransform = contentTransform.transform.Find("Foreground");
            if (foregroundTransform == null) {
                Debug.LogError("PiggyBankManager: Window " + topVisibleWindow.WindowId + " does not contain a child named 'Foreground'");
                return;
            }

            PiggyBankButton pigBankButton = foregroundTransform.GetComponentInChildren<PiggyBankButton>();
            // An existing button is reused and only reactivated, so repeated spends never stack
            // copies.
            if (pigBankButton != null) {
                if (!pigBankButton.gameObject.activeSelf) {
                    pigBankButton.gameObject.SetActive(true);
                }
                return;
            }

            // Created with local placement under Foreground; a prefab without a PiggyBankButton is
            // a setup error and throws.
            GameObject iconObject = Instantiate(PiggyBankButtonPrefab, foregroundTransform, false);
            pigBankButton = iconObject.GetComponentInChildren<PiggyBankButton>();
            if (pigBankButton == null) {
                throw new Exception("PiggyBankManager: PiggyBankButtonPrefab does not contain a PiggyBankButton component!");
            }

            pigBankButton.ParentWindow = topVisibleWindow;
        }
    }
}
