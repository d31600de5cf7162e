/*
 * Credits a list of currency rewards and animates them into a container one at a time.
 * ApplyRewards adds each amount locally and saves once at the end. ShowRewards is a coroutine that
 * creates one display per reward, pausing in real time between them and after the last. It keeps
 * them in a list that DeleteRewards destroys. Real-time waits keep the sequence running while the
 * time scale is zero.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts.Core.Dough;
using Assets.Scripts.Core.Dough.View;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Graphic
{
    public class RewardsDisplay : MonoBehaviour
    {
        public GameObject RewardDisplayPrefab;
        public RectTransform RewardContainerTransform;
        public float DelayBetweenRewards = 0.7f;

        /// <summary>
        /// Null until ShowRewards runs, and null again after DeleteRewards.
        /// </summary>
        public List<CurrencyDisplay> _rewardsList;

        // Use this for initialization
        void Start()
        {
        }

        // Update is called once per frame
        void Update()
        {
        }

        public void DeleteRewards()
        {
            if (_rewardsList == null)
            {
                return;
            }

            for (int i = 0; i < _rewardsList.Count; i++)
            {
                Destroy(_rewardsList[i].gameObject);
            }

            // Reset to null, so a second DeleteRewards call returns at once.
            _rewardsList = null;
        }

        public void ApplyRewards(List<CurrencyAmount> rewards)
        {
            for (int i = 0; i < rewards.Count; i++)
            {
                var curAmount = rewards[i];
                Currency.Instance.AddCurrencyLocal(curAmount);
            }

            // One save after all the additions rather than one per reward.
            Currency.Instance.Save();
        }

        public IEnumerator ShowRewards(List<CurrencyAmount> rewards)
        {
            if (RewardDisplayPrefab == null)
            {
                Debug.LogError($"[RewardsDisplay] RewardDisplayPrefab is null");
                yield break;
            }

            _rewardsList = new List<CurrencyDisplay>();

            var addedRewardIndex = 0;
            // Runs until there is one display per reward; an empty list goes straight to the final
            // wait.
            while (_rewardsList.Count < rewards.Count)
            {
                // No pause before the first reward, so it appears immediately.
                if (addedRewardIndex > 0)
                {
                    yield return new WaitForSecondsRealtime(DelayBetweenRewards);
                }

                var rewardDisplayObj = Instantiate(RewardDisplayPrefab);
                var currencyDisplay = rewardDisplayObj.GetComponent<CurrencyDisplay>();
                if (currencyDisplay != null)
                {
                    _rewardsList.Add(currencyDisplay);
                }
                else
                {
                    Debug.LogError($"[RewardsDisplay] RewardDisplayPrefab does not contain currencyDisplay");
                }

                var rectTransform = rewardDisplayObj.transform as RectTransform;
                if (rectTransform != null)
                {
                    rectTransform.SetParent(RewardContainerTransform, false);
                }

                // Fills the newest display with the reward at the current index, so the third pass
                // shows rewards[2].
                _rewardsList[_rewardsList.Count - 1].SetCurrency(rewards[addedRewardIndex]);
                addedRewardIndex += 1;
            }

            // The final pause keeps the last reward on screen before the caller's coroutine
            // continues.
            yield return new WaitForSecondsRealtime(DelayBetweenRewards);
        }

    }
}
