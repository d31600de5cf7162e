/*
 * Tracks whether a star threshold is met by listening to a campaign manager's data-change event.
 * LinkToSourceObject stores the manager, takes a first count and checks the threshold. Each later
 * change recounts, raises OnProgressEvent only when the count differs, and checks again. Once the
 * threshold is reached, the unlocked flag is never cleared, so OnUnlockEvent fires at most once
 * per instance even if stars later drop. Subclasses change only what is counted, by overriding
 * GetStars.
 */
using System;
using Assets.ExternalAssets.DorlaVia.CampaignSystem.ChangeType;
using Assets.ExternalAssets.DorlaVia.CampaignSystem.IDs;
using Assets.ExternalAssets.DorlaVia.CampaignSystem.Season;
using UnityEngine;

namespace Assets.ExternalAssets.DorlaVia.CampaignSystem.UnlockRequirement
{
    /// <summary>
    /// Unlocked when the season named by SeasonID holds at least StarsToUnlock stars.
    /// </summary>
    [Serializable]
    public class SeasonStarRequirement : IUnlockRquirement
    {
        public bool Enabled;
        public SeasonPresetID SeasonID;
        public int StarsToUnlock;

        /// <summary>
        /// The callbacks and link state are not serialized, so a deserialized copy starts unlinked
        /// and locked, and its callbacks must be attached again.
        /// </summary>
        [NonSerialized] public Action OnUnlockEvent;
        [NonSerialized] public Action OnProgressEvent;
        /// <summary>
        /// The last counted stars; a change is compared against this value, so progress is reported
        /// only on a real difference.
        /// </summary>
        [NonSerialized] private int _stars;
        [NonSerialized] private ACampaignsManager _manager;
        [NonSerialized] private bool _unlocked;

        public bool IsEnabled
        {
            get { return Enabled; }
        }

        //A requirement that is not enabled holds nothing back
        public bool Unlocked
        {
            get { return !Enabled || _unlocked; }
        }

        public int Stars
        {
            get { return _stars; }
        }

        public float Progress
        {
            // A threshold of zero or less reports full progress. Otherwise, 7 of 10 stars gives
            // 0.7 and 12 of 10 clamps to 1. The stars are counted afresh on each read, and an
            // unlinked requirement counts 0.
            get { return StarsToUnlock > 0 ? Mathf.Clamp01((float)GetSeasonStars() / StarsToUnlock) : 1f; }
        }

        public void LinkToSourceObject(ACampaignsManager aCampaignsManager)
        {
            // Unlinking first keeps a relink from leaving a second subscription on the same
            // manager or an old one.
            UnlinkFromSourceObject();
            _manager = aCampaignsManager;
            // aCampaignsManager must not be null, because it is dereferenced here.
            _manager.OnDataChangeEvent += OnCampaignDataChange;
            _stars = GetSeasonStars();
            CheckUnlock();
        }

        public void UnlinkFromSourceObject()
        {
            if (_manager != null)
            {
                _manager.OnDataChangeEvent -= OnCampaignDataChange;
                _manager = null;
            }
        }

        private int GetSeasonStars()
        {
            return _manager != null ? GetStars(_manager) : 0;
        }

        protected virtual int GetStars(ACampaignsManager manager)
        {
            ASeason season = SeasonID != null ? manager.GetSeason(SeasonID.Value) : null;
            return season != null ? season.GetNumberOfUnlockedStars() : 0;
        }

        private void OnCampaignDataChange(CampaignGlobalChangeType changeType)
        {
            int stars = GetSeasonStars();
            if (stars != _stars)
            {
                _stars = stars;
                if (OnProgressEvent != null)
                {
                    OnProgressEvent();
                }
            }
            CheckUnlock();
        }

        private void CheckUnlock()
        {
            // A threshold of zero or less unlocks on the first check after linking, since any
            // count is at least that.
            if (_unlocked || _manager == null || GetSeasonStars() < StarsToUnlock)
            {
                return;
            }
            _unlocked = true;
            if (OnUnlockEvent != null)
            {
                OnUnlockEvent();
            }
        }
    }
}
