/*
 * A season whose state is derived from its matches, together with the tracking of when that state
 * flips. Unlock state, completion and stars are recomputed from the subclass's matches on every
 * read. LinkRequirementObjects links each match and the completion requirement, records the
 * current unlocked and completed flags, then listens to the manager. On each change it compares
 * against those records and announces any flip on its own signal and back through the manager.
 */
using System;
using Assets.ExternalAssets.DorlaVia.CampaignSystem.ChangeType;
using Assets.ExternalAssets.DorlaVia.CampaignSystem.IDs;
using Assets.ExternalAssets.DorlaVia.CampaignSystem.Match;
using Assets.ExternalAssets.DorlaVia.CampaignSystem.UnlockRequirement;
using strange.extensions.signal.impl;
using UnityEngine;

namespace Assets.ExternalAssets.DorlaVia.CampaignSystem.Season
{
    /// <summary>
    /// A season of the campaign: its matches (unlocked while one of them is), their stars and its completion requirement.
    /// </summary>
    [Serializable]
    public abstract class ASeason
    {
        public SeasonPresetID UniqueID;
        public string SeasonName;
        public Sprite SeasonIcon;
        public SeasonStarRequirement CompletionSeasonRequirement = new SeasonStarRequirement();
        public bool CompletionRewardClaimed;

        /// <summary>
        /// The manager's Start sets this, counting from 1.
        /// </summary>
        [NonSerialized] public int SeasonIndex;
        [NonSerialized] private ACampaignsManager _manager;
        /// <summary>
        /// These hold the values seen last, so the handler can tell when the state flips between
        /// notifications.
        /// </summary>
        [NonSerialized] private bool _wasUnlocked;
        [NonSerialized] private bool _wasCompleted;

        private readonly Signal<ASeason, CampaignGlobalChangeType> _globalChangeSignal = new Signal<ASeason, CampaignGlobalChangeType>();
        public Signal<ASeason, CampaignGlobalChangeType> GlobalChangeSignal
        {
            get { return _globalChangeSignal; }
        }

        public abstract int GetNumOfMatches();
        public abstract ASeasonMatch GetSeasonMatch(int index);

        public ASeasonMatch GetSeasonMatch(string matchID)
        {
            // This is a linear search that returns the first match with the ID, or null if none
            // has it.
            for (int i = 0; i < GetNumOfMatches(); i++)
            {
                ASeasonMatch match = GetSeasonMatch(i);
                if (match.UniqueID != null && match.UniqueID.Value == matchID)
                {
                    return match;
                }
            }
            return null;
        }

        public bool IsUnlocked
        {
            get
            {
                for (int i = 0; i < GetNumOfMatches(); i++)
                {
                    // Any unlocked match unlocks the season, and a season with no matches is
                    // locked.
                    if (GetSeasonMatch(i).IsUnlocked) return true;
                }
                return false;
            }
        }

        //A season is completed when every match in it has been won with at least one star
        public bool IsCompleted
        {
            get
            {
                for (int i = 0; i < GetNumOfMatches(); i++)
                {
                    if (GetSeasonMatch(i).GetNumberOfUnlockedStars() == 0) return false;
                }
                // This is reached only when every match has at least one star, and the count check
                // keeps an empty season from counting as completed. For example, stars of 3, 1, 2
                // complete the season, while 3, 0, 2 stop at the second match.
                return GetNumOfMatches() > 0;
            }
        }

        public int GetNumberOfUnlockedStars()
        {
            int stars = 0;
            for (int i = 0; i < GetNumOfMatches(); i++)
            {
                // The total is the sum over all matches; for example, 3 + 1 + 2 gives 6.
                stars += GetSeasonMatch(i).GetNumberOfUnlockedStars();
            }
            return stars;
        }

        public virtual void LinkRequirementObjects(ACampaignsManager aCampaignsManager)
        {
            if (_manager != null)
            {
                // Removing the handler from the previous manager keeps a relink from leaving a
                // second subscription there.
                _manager.OnDataChangeEvent -= OnCampaignDataChange;
            }
            _manager = aCampaignsManager;
            for (int i = 0; i < GetNumOfMatches(); i++)
            {
                GetSeasonMatch(i).LinkRequirementObjects(aCampaignsManager);
            }
            // A completion requirement that is missing or disabled is not linked.
            if (CompletionSeasonRequirement != null && CompletionSeasonRequirement.Enabled)
            {
                CompletionSeasonRequirement.LinkToSourceObject(aCampaignsManager);
            }
            // The flags are recorded after the matches have created their data and before
            // subscribing, so the first notification compares against the current state.
            _wasUnlocked = IsUnlocked;
            _wasCompleted = IsCompleted;
            _manager.OnDataChangeEvent += OnCampaignDataChange;
        }

        private void OnCampaignDataChange(CampaignGlobalChangeType changeType)
        {
            if (IsUnlocked != _wasUnlocked)
            {
                // The recorded flag is flipped before dispatching because DispatchGlobalChange
                // calls back into this handler through the manager; with the flag already updated,
                // the same flip is not announced twice.
                _wasUnlocked = !_wasUnlocked;
                DispatchGlobalChange(CampaignChangeType.Unlock.ToCampaignGlobalType());
            }
            if (IsCompleted != _wasCompleted)
            {
                _wasCompleted = !_wasCompleted;
                DispatchGlobalChange(CampaignChangeType.Complete.ToCampaignGlobalType());
            }
        }

        private void DispatchGlobalChange(CampaignGlobalChangeType changeType)
        {
            // The season's own signal fires first, then the campaign-wide dispatch, which reaches
            // the handler of every linked season, this one included.
            _globalChangeSignal.Dispatch(this, changeType);
            _manager.DispatchDataChange(changeType);
        }
    }
}
