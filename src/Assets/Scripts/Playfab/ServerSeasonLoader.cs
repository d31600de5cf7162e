/*
 * Applies server-supplied JSON to the in-memory soccer campaign and defines the JsonUtility shapes
 * it is read from. Season definitions are found by each season's unique ID in a title-data
 * dictionary and handed to the season. After that, links are rebuilt and matches are numbered in
 * order across all seasons. Star presets and per-user progress are applied by position: the preset
 * at SeasonIndex minus one goes to each season, and progress entries follow season order. The
 * extension classes convert matches and star requirements to and from their short-field data
 * forms.
 */
using System;
using System.Linq;
using Assets.ExternalAssets.DorlaVia.CampaignSystem.Match;
using Assets.ExternalAssets.DorlaVia.CampaignSystem.Season;
using Assets.Scripts.Objects.Chests;
using Assets.Scripts.SoccerMatchManager;
using System.Collections.Generic;
using Assets.ExternalAssets.DorlaVia.CampaignSystem.IDs;
using Assets.ExternalAssets.DorlaVia.CampaignSystem.SoccerSystem;
using Assets.ExternalAssets.DorlaVia.CampaignSystem.UnlockRequirement;
using Assets.Scripts.Objects.LevelObjects;
using Assets.Scripts.Objects.PowerUp;
using Assets.Scripts.Data;
using UnityEngine;

namespace Assets.Scripts.Playfab {
    public static class ServerSeasonLoader {

        /// <summary>
        /// Seasons whose unique ID is not a key in titleData keep their current definition; only
        /// matching entries are deserialized and applied.
        /// </summary>
        public static void OverwriteSeasonDefinitionsFromTitleData(Dictionary<string, string> titleData) {
            foreach (ASeason season in SoccerCampaignsManager.Instance.Seasons) {
                var ssnID = season.UniqueID.Value;
                if (titleData.ContainsKey(ssnID)) {
                    var soccerSsn = JsonUtility.FromJson<SoccerSeasonData>(titleData[ssnID]);
                    SoccerSeason sssn = season as SoccerSeason;
                    sssn.FromSoccerSeasonData(soccerSsn);
                }
            }

            // Runs only after every season has been overwritten, so rebuilt links see the new
            // definitions.
            SoccerCampaignsManager.Instance.InitializeLinks();

            // Level numbers start at 1 and keep counting across seasons: if the first season has 3
            // matches and the second 4, the second season's matches get 4 to 7.
            var LevelNum = 1;
            foreach (ASeason season in SoccerCampaignsManager.Instance.Seasons) {
                for (int i = 0; i < season.GetNumOfMatches(); i++) {
                    ASeasonMatch match = season.GetSeasonMatch(i);
                    match.LevelNumber = LevelNum;
                    LevelNum++;
                }
            }
            
            //the first match is always unlocked
            ASeasonMatch defaultMatch = (SoccerCampaignsManager.Instance.GetSeason(0).GetSeasonMatch(0));
            // Set after the overwrite and numbering, so the opening match ends up unlocked
            // whatever requirements the loaded data gave it, and whether or not titleData held
            // that season.
            defaultMatch.NoLock = true;
            defaultMatch.MatchSO.Unlocked = true;
        }

        /// <summary>
        /// Expects an object with an mStars array and gives each season the entry at SeasonIndex -
        /// 1, so SeasonIndex is treated as 1-based. A list shorter than the highest SeasonIndex
        /// makes the List indexer throw, and Cast throws if any season is not a SoccerSeason.
        /// </summary>
        public static void OverwriteMatchStarsPresets(string data) {
            List<MatchStarsPresetData> mSP = JsonUtility.FromJson<MatchStarsPresetDataList>(data).mStars;
            foreach (var season in SoccerCampaignsManager.Instance.Seasons.Cast<SoccerSeason>()) {
                season.MatchStarsPreset.FromMatchStarsPresetData(mSP[season.SeasonIndex - 1]);
            }
        }

        /// <summary>
        /// Overwrites the progress of matches within seasons from the specified JSON data.
        /// </summary>
        /// <param name="data">JSON string containing collected stars per match for each season.</param>
        public static void OverwriteUserProgress(string data) {
            SoccerCampaignsManager manager = SoccerCampaignsManager.Instance;
            UserCampaignProgress mData = JsonUtility.FromJson<UserCampaignProgress>(data);
            // The difficulty modifier is stored globally before any season is touched.
            GlobalData.CampaignGlobalData.DifficultyMod = mData.diffMod;
            var sSData = mData.s;


            // Stored entries map to seasons by position; a null entry or a missing season ends
            // this loop at that point.
            for (int i = 0; i < sSData.Count; i++) {
                UserSeasonProgress seasonData = sSData[i];
                SoccerSeason season = (SoccerSeason)manager.GetSeason(i);
                if (seasonData == null || season == null) {
                    break;
                }

                for (int j = 0; j < season.GetNumOfMatches(); j++) {
                    SoccerMatch match = (SoccerMatch)season.GetSeasonMatch(j);
                    // Matches past the end of the stored list get 0 stars: stored [3, 2] for a
                    // four-match season sets 3, 2, 0, 0.
                    int mStars = j < seasonData.m.Count ? seasonData.m[j] : 0; //number of stars obtained in a match

                    if (match != null) {
                        match.SetNumberOfUnlockedStars(mStars);
                    }
                }

                season.CompletionRewardClaimed = seasonData.chestClaimed;
            }

            // Seasons with no stored entry have every match set back to zero stars, replacing any
            // stars they held before this call.
            for (int i = sSData.Count; i < manager.Seasons.Count; i++) {
                var season = (SoccerSeason)manager.GetSeason(i);
                for (int j = 0; j < season.GetNumOfMatches(); j++) {
                    var match = (SoccerMatch)season.GetSeasonMatch(j);
                    if (match != null) {
                        match.SetNumberOfUnlockedStars(0);
                    }
                }
            }

            // Runs last so the latest-match state is worked out from the stars just applied.
            manager.RefreshLatestMatchProperties();
        }

    }

    #region match_serialization

    /// <summary>
    /// Compact JsonUtility form of one match. rSsnID, rMtcID and rStars hold a single unlock
    /// requirement, with Custom IDs meaning none. totalStars of 0 means no total-star requirement.
    /// </summary>
    [Serializable]
    public class SoccerMatchData {
        public SeasonIDs.ID rSsnID;
        public CampaignMatchIDs.ID rMtcID;
        public int rStars;
        public int totalStars;
        public int[] opLvls;
        public float opScale;
        public int maxPU;
        public int shlds;
        public float aiModMin;
        public float aiModMax;
        public List<LevelObjectID> lvlObjs;
    }


    public static class MatchSerializationExtensions {

        /// <summary>
        /// Keeps only one unlock requirement, and the match requirement wins. If it is enabled,
        /// rMtcID, rSsnID and rStars come from it. Otherwise an enabled season requirement supplies
        /// rSsnID and rStars, with rMtcID Custom. If neither is enabled, both IDs are Custom and
        /// rStars is 0.
        /// </summary>
        public static SoccerMatchData ToSoccerMatchData(this SoccerMatch m) {

            MatchUnlockRequirement mReq = m.MatchRequirement;
            SeasonStarRequirement sReq = m.SeasonRequirement;

            return new SoccerMatchData {
                rMtcID = mReq.Enabled ? mReq.MatchID.PresetID : CampaignMatchIDs.ID.Custom,
                rSsnID = mReq.Enabled ? mReq.SeasonID.PresetID : sReq.Enabled ? sReq.SeasonID.PresetID : SeasonIDs.ID.Custom,
                rStars = mReq.Enabled ? mReq.StarsToUnlock : sReq.Enabled ? sReq.StarsToUnlock : 0,

                totalStars = m.TotalStarRequirement.Enabled ? m.TotalStarRequirement.StarsToUnlock : 0,

                opLvls = m.OpponentLevels,
                opScale = m.OpponentScale,

                maxPU = m.MaxPowerUps,
                shlds = m.BaseShields,
                aiModMin = m.AIPreset.MinDynamicMod,
                aiModMax = m.AIPreset.MaxDynamicMod,

                lvlObjs = m.LevelObjects
            };
        }

        /// <summary>
        /// Reverses ToSoccerMatchData on a new match with a fixed maximum of 3 stars. All four
        /// requirement objects are created fresh, but the crowns requirement is never filled from
        /// the data.
        /// </summary>
        public static SoccerMatch FromSoccerMatchData(SoccerMatchData data) {
            var match = new SoccerMatch();
            match.StarsMaximum = 3;
            match.SeasonRequirement = new SeasonStarRequirement();
            match.MatchRequirement = new MatchUnlockRequirement();
            match.TotalStarRequirement = new TotalStarRequirement();
            match.CrownsRequirement = new CrownsRequirement();

            // A non-Custom match ID turns on the match requirement and takes rSsnID as that
            // match's season; rSsnID enables the season requirement only when no match ID is set.
            if (data.rMtcID != CampaignMatchIDs.ID.Custom) { //Priority specific matches before collected stars
                match.MatchRequirement.Enabled = true;
                match.MatchRequirement.MatchID = new CampaignMatchPresetID();
                match.MatchRequirement.MatchID.PresetID = data.rMtcID;
                match.MatchRequirement.SeasonID = new SeasonPresetID();
                match.MatchRequirement.SeasonID.PresetID = data.rSsnID;
                match.MatchRequirement.StarsToUnlock = data.rStars;

            } else if (data.rSsnID != SeasonIDs.ID.Custom) {
                match.SeasonRequirement.Enabled = true;
                match.SeasonRequirement.SeasonID = new SeasonPresetID();
                match.SeasonRequirement.SeasonID.PresetID = data.rSsnID;
                match.SeasonRequirement.StarsToUnlock = data.rStars;
            }

            // Only a positive count turns the total-star requirement on; 0 or a negative value
            // leaves it as created.
            if (data.totalStars > 0) {
                match.TotalStarRequirement.Enabled = true;
                match.TotalStarRequirement.StarsToUnlock = data.totalStars;
            }

            match.OpponentLevels = data.opLvls;
            match.OpponentScale = data.opScale;
            match.MaxPowerUps = data.maxPU;
            match.BaseShields = data.shlds;
            match.AIPreset.MinDynamicMod = data.aiModMin;
            match.AIPreset.MaxDynamicMod = data.aiModMax;

            match.LevelObjects = data.lvlObjs;

            return match;
        }

    }
    #endregion

    #region season_serialization

    /// <summary>
    /// Compact JsonUtility form of a season definition, read in
    /// OverwriteSeasonDefinitionsFromTitleData and passed to SoccerSeason.FromSoccerSeasonData.
    /// </summary>
    [Serializable]
    public class SoccerSeasonData {
        public SeasonIDs.ID cSsnID;
        public CampaignMatchIDs.ID cMtcID;
        public int cStarReq;
        public string psetPU;
        public string psetMS;
        public string cRew;
        public string[] opIDs;
        public string mRwrd;
        public string rRwrd;
        public ChestProbability[] randChests;
        public List<SoccerMatchData> matches;
    }
    #endregion


    #region Stars_Serialization
    /// <summary>
    /// JsonUtility needs an object at the top level, so the per-season presets sit in the mStars
    /// field of this wrapper.
    /// </summary>
    [Serializable]
    public class MatchStarsPresetDataList {
        public List<MatchStarsPresetData> mStars;
    }

    [Serializable]
    public class MatchStarsPresetData {
        /// <summary>
        /// r1 and r2 map to the preset's Requrement1 and Requrement2.
        /// </summary>
        public StarRequirementData r1;
        public StarRequirementData r2;
    }
    [Serializable]
    public class StarRequirementData {
        public StarRequirement.Requirement rType;
        public int rVal;

        public StarRequirement ToStarRequirement() {
            return new StarRequirement {
                RequirementType = rType,
                RequirementValue = rVal
            };
        }
    }

    public static class MatchStarsSerializationExtensions {

        public static StarRequirementData ToStarRequirementData(this StarRequirement s) {
            return new StarRequirementData {
                rType = s.RequirementType,
                rVal = s.RequirementValue
            };
        }

        public static MatchStarsPresetData ToMatchStarsPresetData(this MatchStarsPreset s) {
            return new MatchStarsPresetData {
                r1 = ToStarRequirementData(s.Requrement1),
                r2 = ToStarRequirementData(s.Requrement2)
            };
        }

        /// <summary>
        /// Replaces both requirements on the preset with new StarRequirement objects built from the
        /// data.
        /// </summary>
        public static void FromMatchStarsPresetData(this MatchStarsPreset s, MatchStarsPresetData data) {
            s.Requrement1 = data.r1.ToStarRequirement();
            s.Requrement2 = data.r2.ToStarRequirement();
        }
    }
    #endregion

    #region UserData
    /// <summary>
    /// User progress: s holds one entry per season in campaign order, and diffMod is copied to the
    /// global difficulty modifier.
    /// </summary>
    [Serializable]
    public class UserCampaignProgress {
        public List<UserSeasonProgress> s;
        public int diffMod;
    }

    /// <summary>
    /// m lists stars earned per match by match index; chestClaimed becomes the season's
    /// CompletionRewardClaimed.
    /// </summary>
    [Serializable]
    public class UserSeasonProgress {
        public List<int> m;
        public bool chestClaimed;
    }

    [Serializable]
    public class PowerUpPresetData {
        public List<EffectData> effects;
    }

    [Serializable]
    public class EffectData {
        public EffectType type;
        public float prob;
        public float str;
        public float dur;
        public bool bSelf;
        public bool bShld;
    }
    #endregion

    public class TournamentHistory : MonoBehaviour  {

        public LeaderboardType TournamentType;
        public int Rank = 0;
        public int DiamondReward = 0;

    }
}
