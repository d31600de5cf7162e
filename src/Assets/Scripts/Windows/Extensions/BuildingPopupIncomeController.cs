/*
 * Fills a fixed pool of reward display slots, one per call, for a building popup. Each enable
 * hides every slot and restarts from the first one. Calls beyond the pool size are ignored.
 */
using System.Collections.Generic;
using Assets.Scripts.Core.Dough;
using Assets.Scripts.Core.Dough.View;
using UnityEngine;

namespace Assets.Scripts.Windows.Extensions {
    public class BuildingPopupIncomeController : MonoBehaviour {
        public List<CurrencyAdditionDisplay> RewardsList;

        private int _actualIndex;

        private void OnEnable() {
            _actualIndex = 0;
            foreach (var item in RewardsList) {
                item.AdditionText.gameObject.SetActive(false);
                item.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// With no current reward only the next-level reward shows; otherwise the addition is the
        /// truncated difference, e.g. 10 and 15 give 5. nextLevelReward must be non-null either
        /// way.
        /// </summary>
        public void SetReward(CurrencyAmount currentReward, CurrencyAmount nextLevelReward) {
            if (_actualIndex < RewardsList.Count) {
                if (currentReward == null) {
                    SetReward(nextLevelReward);
                } else {
                    SetReward(currentReward);
                    RewardsList[_actualIndex].SetCurrencyAddition((int)(nextLevelReward.Value - currentReward.Value));
                }

                RewardsList[_actualIndex].gameObject.SetActive(true);
                _actualIndex++;
            }
        }

        private void SetReward(CurrencyAmount reward) {
            // Slots are reused, so the flag is reset before these currencies switch on the "x"
            // suffix.
            RewardsList[_actualIndex].UseTextAdditions = false;
            if (reward.ID == CurrencyID.Dumb1
                || reward.ID == CurrencyID.Shields
                || reward.ID == CurrencyID.Spring1
                || reward.ID == CurrencyID.Wing1
                || reward.ID == CurrencyID.Brick) {
                RewardsList[_actualIndex].UseTextAdditions = true;
                RewardsList[_actualIndex].Sufix = "x";
            }
            RewardsList[_actualIndex].SetCurrency(reward);
        }
    }
}
