/*
 * The saved state of one season reward, found by ID, which reports unlocking and claiming through
 * OnChangeEvent.
 */
using System;
using Assets.ExternalAssets.DorlaVia.CampaignSystem.ChangeType;
using UnityEngine;

namespace Assets.ExternalAssets.DorlaVia.CampaignSystem.Reward
{
    [Serializable]
    public class SeasonRewardSO
    {
        public string ID;
        [SerializeField] private bool _unlocked;
        [SerializeField] private bool _claimed;

        public bool Unlocked
        {
            get { return _unlocked; }
            set
            {
                // Setting the value it already holds raises no event.
                if (_unlocked == value) return;
                _unlocked = value;
                if (OnChangeEvent != null) OnChangeEvent(CampaignRewardChangeType.Unlocked);
            }
        }

        public bool Claimed
        {
            get { return _claimed; }
            set
            {
                if (_claimed == value) return;
                _claimed = value;
                if (OnChangeEvent != null) OnChangeEvent(CampaignRewardChangeType.Claimed);
            }
        }

        /// <summary>
        /// Marked NonSerialized so the listener is not saved with the data; while it is unset,
        /// changes happen silently.
        /// </summary>
        [NonSerialized] public Action<CampaignRewardChangeType> OnChangeEvent;
    }
}
