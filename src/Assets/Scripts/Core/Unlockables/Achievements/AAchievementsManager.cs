/*
 * Keeps a scene's achievements, files each one into per-group lists, checks those lists for newly
 * met requirements, and saves which achievements are unlocked and claimed. Awake builds
 * everything: a subclass supplies the achievements, each is filed under its own groups plus All
 * and AllLocked, and saved states are then replayed so stored unlocks leave every group list.
 * Callers drive checking through DoEnterFrameCheck each frame or through the on-demand and
 * level-end methods, and all of them run CheckAchievements on one group list. Every unlock a check
 * finds is removed from all groups, announced on OnAchievementUnlockedSignal and written out at
 * once through AchievementStateUtils, which stores only unlocked achievements and their claimed
 * flags.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Core.Saving;
using Assets.Scripts.Core.Unlockables.Requirements;
using strange.extensions.signal.impl;
using UnityEngine;

namespace Assets.Scripts.Core.Unlockables.Achievements
{
    /// <summary>
    /// Awake runs all setup, so subclasses only have to supply the achievement array.
    /// </summary>
    public abstract class AAchievementsManager : MonoBehaviour
    {
        private Achievement[] _achievements;
        [SerializeField]
        private List<Achievement>[] _groups;
        [SerializeField]
        private List<IAchievement> _justUnlocked;
        [SerializeField]
        private List<IAchievement> _unlockedAchievements;

        private bool _suspendTimerCheck;

        /// <summary>
        /// Count calls to DoEnterFrameCheck since the last 15-frame and 60-frame checks, and each
        /// resets to 0 when it reaches its limit.
        /// </summary>
        private int frameCouter15;
        private int frameCouter60;
        private Signal<IAchievement> _onAchievementUnlockedSignal;

        public Signal<IAchievement> OnAchievementUnlockedSignal { get { return _onAchievementUnlockedSignal; } }

        /// <summary>
        /// Created lazily, so CheckAchievements sends per-achievement progress only after some
        /// caller has read the property. Until then the field is null and the dispatch is skipped.
        /// </summary>
        private Signal<IAchievement> _onAchievementProgressCheckSignal;
        public Signal<IAchievement> OnAchievementProgressCheckSignal
        {
            get
            {
                if (_onAchievementProgressCheckSignal == null)
                {
                    _onAchievementProgressCheckSignal = new Signal<IAchievement>();
                }
                return _onAchievementProgressCheckSignal;
            }
        }

        /// <summary>
        /// The same lazy rule applies here: the group-finished dispatch happens only after this
        /// property has been read once.
        /// </summary>
        private Signal<AchievementGroup> _onAchievementCheckedSignal;
        public Signal<AchievementGroup> OnAchievementCheckedSignal
        {
            get
            {
                if (_onAchievementCheckedSignal == null)
                {
                    _onAchievementCheckedSignal = new Signal<AchievementGroup>();
                }
                return _onAchievementCheckedSignal;
            }
        }

        private void Awake()
        {
            Initialize();
            frameCouter15 = 0;
            frameCouter60 = 0;
        }

        private void Initialize()
        {
            // Order matters here. The group lists must exist and be filled before LoadUnlocked
            // replays saved unlocks, because UnlockAchievementInternal removes each one from its
            // groups.
            _achievements = InitAchievements();
            _justUnlocked = new List<IAchievement>();
            _unlockedAchievements = new List<IAchievement>();
            InitGroups();
            _onAchievementUnlockedSignal = new Signal<IAchievement>();
            stateUtils = new AchievementStateUtils();

            for (var i = 0; i < _achievements.Length; i++)
            {
                var achievement = _achievements[i];
                // An achievement whose Groups is null is skipped entirely, so it joins no list,
                // not even All or AllLocked, and no check ever reaches it.
                if (achievement.Groups == null)
                    continue;
                for (var j = 0; j < achievement.Groups.Count; j++)
                {
                    var group = achievement.Groups[j];
                    AddToGroup(achievement, group);
                }
                // Every grouped achievement also joins All and AllLocked, so CheckAchievements
                // with its default group covers everything still locked.
                AddToGroup(achievement, AchievementGroup.All);
                AddToGroup(achievement, AchievementGroup.AllLocked);
            }
            // Replays saved states through UnlockAchievementInternal, which neither saves nor
            // dispatches, so loading sends no unlock signals.
            stateUtils.LoadUnlocked(UnlockAchievementInternal);
        }
        protected abstract Achievement[] InitAchievements();

        private void InitGroups()
        {
            // Builds 11 lists, one for each index reached through (int)AchievementGroup, so a
            // group value of 11 or more would fall outside the array.
            var numGr = 11;
            _groups = new List<Achievement>[numGr];
            for (var i = 0; i < numGr; i++)
            {
                _groups[i] = new List<Achievement>();
            }
        }

        #region UNLOCK ACHIEVEMENT
        /// <summary>
        /// Forces an unlock by ID without testing requirements, and an unknown or already unlocked
        /// ID does nothing. The signal goes out only when asked for, but the save always happens.
        /// </summary>
        public void UnlockAchievement(string achievementID, bool dispatchSignal = false)
        {
            Achievement toUnlock = null;
            for (var i = 0; i < Achievements.Length; i++)
            {
                toUnlock = Achievements[i];
                if (toUnlock.ID == achievementID)
                {
                    break;
                }
                // Reset on each miss so that a search with no match ends with null rather than the
                // last achievement in the array.
                toUnlock = null;
            }
            if (toUnlock != null && !_unlockedAchievements.Contains(toUnlock))
            {
                toUnlock.Unlock();
                _justUnlocked.Add(toUnlock);
                _unlockedAchievements.Add(toUnlock);
                RemoveFromAllGroups(toUnlock);
                if (dispatchSignal)
                {
                    _onAchievementUnlockedSignal.Dispatch(toUnlock);
                }
                SaveUnlockedAchievements();
            }
        }

        /// <summary>
        /// Load-time version that also restores the claimed flag. It skips the signal and the save
        /// because the data has just come from storage.
        /// </summary>
        private void UnlockAchievementInternal(string achievementID, bool claimed)
        {
            Achievement toUnlock = null;
            for (var i = 0; i < Achievements.Length; i++)
            {
                toUnlock = Achievements[i];
                if (toUnlock.ID == achievementID)
                {
                    break;
                }
                toUnlock = null;
            }
            if (toUnlock != null)
            {
                toUnlock.Unlock();
                toUnlock.Claimed = claimed;
                _justUnlocked.Add(toUnlock);
                _unlockedAchievements.Add(toUnlock);
                RemoveFromAllGroups(toUnlock);
            }
        }
        #endregion

        /// <summary>
        /// Runs for each achievement that CheckAchievements finds unlocked, so one pass that
        /// unlocks three achievements saves three times.
        /// </summary>
        private void OnAchievementUnlocked(Achievement achievement)
        {
            _justUnlocked.Add(achievement);
            _unlockedAchievements.Add(achievement);
            RemoveFromAllGroups(achievement);
            _onAchievementUnlockedSignal.Dispatch(achievement);
            SaveUnlockedAchievements();
        }

        private static bool IsInGroup(IAchievement ach, AchievementGroup group)
        {
            for (var i = 0; i < ach.Groups.Count; i++)
            {
                var gr = ach.Groups[i];
                if (group == gr)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Keeps both sides in step: the group goes into the achievement's own Groups and the
        /// achievement goes into the group list, each only if it is not already there, so repeated
        /// calls add no duplicates.
        /// </summary>
        public void AddToGroup(Achievement achievement, AchievementGroup group)
        {
            if (!IsInGroup(achievement, group))
            {
                achievement.Groups.Add(group);
            }
            List<Achievement> groupList;
            groupList = _groups[(int)group];
            if (groupList.IndexOf(achievement) == -1)
            {
                groupList.Add(achievement);
            }
        }

        /// <summary>
        /// Removes both links, and a link missing on either side is ignored.
        /// </summary>
        public void RemoveFromGroup(Achievement achievement, AchievementGroup group)
        {
            List<Achievement> groupList;
            groupList = _groups[(int)group];
            var achIndex = groupList.IndexOf(achievement);
            if (achIndex != -1)
            {
                groupList.RemoveAt(achIndex);
            }
            achIndex = achievement.Groups.IndexOf(group);
            if (achIndex != -1)
            {
                achievement.Groups.RemoveAt(achIndex);
            }
        }

        /// <summary>
        /// Walks the achievement's own Groups to find which lists to clean, then clears Groups, so
        /// afterwards the achievement is in no list and IsInGroup is false for every group.
        /// </summary>
        public void RemoveFromAllGroups(Achievement achievement)
        {
            var groupNums = achievement.Groups.Count;
            List<Achievement> groupList;
            for (var i = 0; i < groupNums; i++)
            {
                groupList = _groups[(int)achievement.Groups[i]];
                var achIndex = groupList.IndexOf(achievement);
                if (achIndex != -1)
                {
                    groupList.RemoveAt(achIndex);
                }
            }
            achievement.Groups.Clear();
        }

        /// <summary>
        /// Returns how many achievements in the group unlocked during this pass. The default group,
        /// AllLocked, holds every grouped achievement that is not yet unlocked.
        /// </summary>
        public int CheckAchievements(AchievementGroup achievementGroup = AchievementGroup.AllLocked)
        {
            var numUnlocked = 0;
            Achievement achievement;
            var groupList = _groups[(int)achievementGroup];
            for (var i = 0; i < groupList.Count; i++)
            {
                achievement = groupList[i];
                // Passing true makes every requirement re-read its source value instead of relying
                // on its cached flag.
                if (achievement.CheckUnlocked(true))
                {
                    // The entry is removed here before OnAchievementUnlocked runs, so its
                    // RemoveFromAllGroups finds it already gone from this list and cleans only the
                    // other groups.
                    groupList.RemoveAt(i);
                    OnAchievementUnlocked(achievement);
                    // Steps back so the element that moved into slot i is not skipped. Example:
                    // with [A, B, C] and A unlocking, A is removed, i goes from 0 to -1 and back
                    // to 0, and B is checked next.
                    i--;
                    numUnlocked++;
                }
                // Fires for every achievement looked at, whether or not it unlocked.
                if (_onAchievementProgressCheckSignal != null)
                {
                    _onAchievementProgressCheckSignal.Dispatch(achievement);
                }
            }
            if (_onAchievementCheckedSignal != null)
            {
                _onAchievementCheckedSignal.Dispatch(achievementGroup);
            }
            return numUnlocked;
        }

        /// <summary>
        /// Meant to be called once per frame. Example: after 60 calls the 15-frame group has been
        /// checked 4 times and the 60-frame group once.
        /// </summary>
        public void DoEnterFrameCheck()
        {
            // The per-frame check is skipped while the list at index 7 is empty.
            if (_groups[7].Count > 0)
            {
                CheckAchievements(AchievementGroup.LevelEachFrameGroup);
            }

            frameCouter15++;
            frameCouter60++;

            if (frameCouter15 >= 15)
            {
                frameCouter15 = 0;
                CheckAchievements(AchievementGroup.Level15FramesGroup);
            }

            if (frameCouter60 >= 60)
            {
                frameCouter60 = 0;
                CheckAchievements(AchievementGroup.Level60FramesGroup);
            }
        }

        public void DoOnDemandAchievements1Check()
        {
            CheckAchievements(AchievementGroup.GlobalOnDemandGroup1);
        }

        public void DoOnDemandAchievements2Check()
        {
            CheckAchievements(AchievementGroup.GlobalOnDemandGroup2);
        }
        public void DoOnDemandAchievements3Check()
        {
            CheckAchievements(AchievementGroup.GlobalOnDemandGroup3);
        }

        public void DoOnDemandAchievements4Check()
        {
            CheckAchievements(AchievementGroup.GlobalOnDemandGroup4);
        }

        public void DoOnLevelEndAchievementsCheck()
        {
            CheckAchievements(AchievementGroup.LevelEndGroup);
        }

        public Achievement[] Achievements { get { return _achievements; } }
        public List<IAchievement> UnlockedAchievements { get { return _unlockedAchievements; } }
        public List<IAchievement> JustUnlocked { get { return _justUnlocked; } }

        /// <summary>
        /// Returns null before Awake has filled the array or when no achievement has this ID, and
        /// the first match wins.
        /// </summary>
        public IAchievement GetAchievement(string ID)
        {
            if (Achievements == null)
                return null;
            for (var i = 0; i < Achievements.Length; i++)
            {
                var ach = Achievements[i];
                if (ach.ID == ID)
                {
                    return ach;
                }
            }
            return null;
        }

        /// <summary>
        /// Uses the same linear search as GetAchievement, matched on the Android ID, and the other
        /// platform lookups below follow the same pattern.
        /// </summary>
        public IAchievement GetAchWithAndroidID(string ID)
        {
            if (Achievements == null)
                return null;
            for (var i = 0; i < Achievements.Length; i++)
            {
                var ach = Achievements[i];
                if (ach.AndroidID == ID)
                {
                    return ach;
                }
            }
            return null;
        }

        public IAchievement GetAchWithAmazonID(string ID)
        {
            if (Achievements == null)
                return null;
            for (var i = 0; i < Achievements.Length; i++)
            {
                var ach = Achievements[i];
                if (ach.AmazonID == ID)
                {
                    return ach;
                }
            }
            return null;
        }

        public IAchievement GetAchWithIosID(string ID)
        {
            if (Achievements == null)
                return null;
            for (var i = 0; i < Achievements.Length; i++)
            {
                var ach = Achievements[i];
                if (ach.IosID == ID)
                {
                    return ach;
                }
            }
            return null;
        }

        public IAchievement GetAchWithWebID(string ID)
        {
            if (Achievements == null)
                return null;
            for (var i = 0; i < Achievements.Length; i++)
            {
                var ach = Achievements[i];
                if (ach.WebID == ID)
                {
                    return ach;
                }
            }
            return null;
        }

        public void SaveUnlockedAchievements()
        {
            stateUtils.SaveUnlocked(UnlockedAchievements);
        }

        /// <summary>
        /// True when at least one unlocked achievement has not yet been claimed.
        /// </summary>
        public bool IsAchievementUnclaimed()
        {
            for (var i = 0; i < _unlockedAchievements.Count; i++)
            {
                if (_unlockedAchievements[i].IsClaimable())
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// For an unknown ID, GetAchievement returns null and reading Claimed then throws a
        /// NullReferenceException.
        /// </summary>
        public bool GetAchievementClaimedState(string achievementID)
        {
            return GetAchievement(achievementID).Claimed;
        }

        /// <summary>
        /// Saves at once so the new claimed state persists, and an unknown ID throws as in
        /// GetAchievementClaimedState.
        /// </summary>
        public void SetAchievementClaimedState(string achievementID, bool state)
        {
            GetAchievement(achievementID).Claimed = state;
            SaveUnlockedAchievements();
        }

        /// <summary>
        /// Created in Initialize before LoadUnlocked runs, and every later save goes through it.
        /// </summary>
        private AchievementStateUtils stateUtils;
    }

    /// <summary>
    /// Converts between the live list of unlocked achievements and the stored AchievementStatesSO
    /// array.
    /// </summary>
    public class AchievementStateUtils
    {
        private JSDataStorage<AchievementStatesSO> _achievementStates;

        public AchievementStateUtils()
        {
            // Opens the storage once per helper, and the arguments are passed as they stand.
            _achievementStates = new JSDataStorage<AchievementStatesSO>("_ach", "uspech", false);
        }

        /// <summary>
        /// Rebuilds the whole saved array from the list on each call, so anything missing from the
        /// list is dropped from storage, and an empty list saves an empty array.
        /// </summary>
        public void SaveUnlocked(List<IAchievement> unlockedAchievements)
        {

            var numUnlockedAchs = unlockedAchievements.Count;
            var achStates = new AchievementState[numUnlockedAchs];
            for (var i = 0; i < numUnlockedAchs; i++)
            {
                var ach = unlockedAchievements[i];
                // Unlocked is written as true for every entry because only unlocked achievements
                // reach this list.
                achStates[i] = new AchievementState(ach.ID, true, ach.Claimed);

            }

            _achievementStates.Data.States = achStates;
            _achievementStates.Save();
        }

        /// <summary>
        /// Calls back once per saved entry with its ID and claimed flag. A null callback, or no
        /// saved array (the default after WriteDefaults), does nothing.
        /// </summary>
        public void LoadUnlocked(Action<string, bool> unlockCallback)
        {
            if (unlockCallback == null)
                return;

            var achStates = _achievementStates.Data.States;
            if (achStates == null)
                return;

            for (var i = 0; i < achStates.Length; i++)
            {
                var state = achStates[i];
                unlockCallback(state.ID, state.Claimed);
            }
        }
    }

    /// <summary>
    /// Save object whose only data is the array of stored states, where null means nothing has been
    /// saved yet.
    /// </summary>
    public class AchievementStatesSO : ASaveObject
    {
        public AchievementState[] States;

        public override void WriteDefaults()
        {
            States = null;
        }
    }

    /// <summary>
    /// One stored entry, of which LoadUnlocked reads only ID and Claimed.
    /// </summary>
    [Serializable]
    public struct AchievementState
    {
        public string ID;
        public bool Unlocked;
        public bool Claimed;


        public AchievementState(string id, bool unlocked, bool claimed)
        {
            ID = id;
            Unlocked = unlocked;
            Claimed = claimed;
        }
    }
}
