/*
 * The abstract saved record of a season: its ID and name, unlocked and completed flags that raise
 * change events, and a list of reward states. Subclasses decide how match records are stored,
 * through AddMatch, GetMatch and GetMatchCount. The star total is computed from those match
 * records, and reward lookups can add a missing entry on demand.
 */
using System;
using System.Collections.Generic;
using Assets.ExternalAssets.DorlaVia.CampaignSystem.ChangeType;
using Assets.ExternalAssets.DorlaVia.CampaignSystem.Match;
using Assets.ExternalAssets.DorlaVia.CampaignSystem.Reward;
using UnityEngine;

namespace Assets.ExternalAssets.DorlaVia.CampaignSystem.Season
{
    /// <summary>
    /// The saved data of a season: its state, its matches' data and the rewards claimed.
    /// </summary>
    [Serializable]
    public abstract class ASeasonSO : ISeasonSO
    {
        [SerializeField] private string _id;
        [SerializeField] private string _name;
        [SerializeField] private bool _completed;
        [SerializeField] private bool _unlocked;
        /// <summary>
        /// The list starts empty, and WriteDefaults replaces it with a new empty list.
        /// </summary>
        [SerializeField] private List<SeasonRewardSO> _rewards = new List<SeasonRewardSO>();

        public string ID
        {
            get { return _id; }
            set { _id = value; }
        }

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public bool Completed
        {
            get { return _completed; }
            set
            {
                // Setting the same value returns before any event is raised.
                if (_completed == value) return;
                _completed = value;
                if (OnChangeEvent != null) OnChangeEvent(CampaignSOChangeType.Complete);
            }
        }

        public bool Unlocked
        {
            get { return _unlocked; }
            set
            {
                if (_unlocked == value) return;
                _unlocked = value;
                if (OnChangeEvent != null) OnChangeEvent(CampaignSOChangeType.Unlock);
            }
        }

        public List<SeasonRewardSO> Rewards
        {
            // This returns the live list, not a copy, so changes to it change the saved data.
            get { return _rewards; }
        }

        public Action<CampaignSOChangeType> OnChangeEvent { get; set; }

        public abstract ASeasonMatchSO AddMatch();
        public abstract ASeasonMatchSO GetMatch(int index);
        public abstract ASeasonMatchSO GetMatch(string matchID);
        public abstract int GetMatchCount();

        /// <summary>
        /// The fields are assigned directly, so no Unlock or Complete event fires, and the ID, the
        /// name and the match records are left as they are.
        /// </summary>
        public virtual void WriteDefaults()
        {
            _completed = false;
            _unlocked = false;
            _rewards = new List<SeasonRewardSO>();
        }

        public int NumOfUnlockedStars()
        {
            int stars = 0;
            for (int i = 0; i < GetMatchCount(); i++)
            {
                // For example, match records with 3, 0 and 2 stars give 5.
                stars += GetMatch(i).Stars;
            }
            return stars;
        }

        public SeasonRewardSO GetRewardClaimed(string id)
        {
            // Returns the first reward with that ID, or null when there is none.
            return _rewards.Find(r => r.ID == id);
        }

        /// <summary>
        /// Returns true when an entry already exists. Otherwise it appends a new entry, not yet
        /// unlocked or claimed, hands it out and returns false, so a later call with the same ID
        /// finds that entry.
        /// </summary>
        public bool GetOrAddRewardClaimed(string id, out SeasonRewardSO seasonRewardSO)
        {
            seasonRewardSO = GetRewardClaimed(id);
            if (seasonRewardSO != null)
            {
                return true;
            }
            seasonRewardSO = new SeasonRewardSO { ID = id };
            _rewards.Add(seasonRewardSO);
            return false;
        }
    }
}
