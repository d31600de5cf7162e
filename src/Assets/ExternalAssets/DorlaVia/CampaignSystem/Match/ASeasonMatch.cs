/*
 * Joins a match's inspector settings to its saved progress data and turns changes in that data
 * into campaign-wide notifications. LinkRequirementObjects stores the manager and, if no data was
 * assigned, creates a default record. The MatchSO setter moves the change subscription from the
 * old record to the new one. The unlock state and the star count are read from the data, and
 * NoLock forces the match open.
 */
using System;
using Assets.ExternalAssets.DorlaVia.CampaignSystem.ChangeType;
using Assets.ExternalAssets.DorlaVia.CampaignSystem.IDs;
using Assets.ExternalAssets.DorlaVia.CampaignSystem.UnlockRequirement;
using UnityEngine;

namespace Assets.ExternalAssets.DorlaVia.CampaignSystem.Match
{
    /// <summary>
    /// A match of a season, with its saved data (MatchSO): unlocked, and the stars won up to StarsMaximum.
    /// </summary>
    [Serializable]
    public abstract class ASeasonMatch : ISeasonMatch
    {
        public CampaignMatchPresetID UniqueID;
        public int StarsMaximum = 3;
        public bool NoLock;
        public SeasonStarRequirement SeasonRequirement = new SeasonStarRequirement();
        public TotalStarRequirement TotalStarRequirement = new TotalStarRequirement();

        [NonSerialized] public int LevelNumber;
        [NonSerialized] private ASeasonMatchSO _matchSO;
        /// <summary>
        /// LinkRequirementObjects sets this; until then, changes to the data are not forwarded
        /// anywhere.
        /// </summary>
        [NonSerialized] private ACampaignsManager _manager;

        public ASeasonMatchSO MatchSO
        {
            get { return _matchSO; }
            set
            {
                if (_matchSO != null)
                {
                    // Unsubscribing means a replaced record can no longer report into this match.
                    _matchSO.OnChangeEvent -= OnMatchSOChange;
                }
                _matchSO = value;
                if (_matchSO != null)
                {
                    _matchSO.OnChangeEvent += OnMatchSOChange;
                }
            }
        }

        public bool IsUnlocked
        {
            // With no data, a match counts as unlocked only when NoLock is set.
            get { return NoLock || (_matchSO != null && _matchSO.Unlocked); }
        }

        public bool IsLocked
        {
            get { return !IsUnlocked; }
        }

        public int GetNumberOfUnlockedStars()
        {
            return _matchSO != null ? _matchSO.Stars : 0;
        }

        public void SetNumberOfUnlockedStars(int stars)
        {
            if (_matchSO != null)
            {
                // Stars are clamped to 0..StarsMaximum, so 5 with the default maximum of 3 stores
                // 3. Without data, nothing is stored.
                _matchSO.Stars = Mathf.Clamp(stars, 0, StarsMaximum);
            }
        }

        /// <summary>
        /// Subclasses override this to create their own record type.
        /// </summary>
        protected virtual ASeasonMatchSO CreateMatchSO()
        {
            return new ASeasonMatchSO();
        }

        public virtual void LinkRequirementObjects(ACampaignsManager aCampaignsManager)
        {
            _manager = aCampaignsManager;
            // A record that is already assigned is kept, so linking again does not reset progress.
            if (_matchSO == null)
            {
                ASeasonMatchSO matchSO = CreateMatchSO();
                matchSO.WriteDefaults();
                matchSO.ID = UniqueID != null ? UniqueID.Value : null;
                // Assigning through the property, not the field, is what adds the change
                // subscription.
                MatchSO = matchSO;
            }
        }

        private void OnMatchSOChange(CampMatchSOChangeType changeType)
        {
            if (_manager != null)
            {
                // The data's change kind is converted to a match kind and then to a global kind
                // before the manager dispatches it.
                _manager.DispatchDataChange(changeType.ToCampaignMatchType().ToCampaignGlobalType());
            }
        }
    }
}
