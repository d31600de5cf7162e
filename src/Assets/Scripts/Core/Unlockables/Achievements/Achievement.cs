/*
 * Holds one achievement: its ID for each platform, the groups it belongs to, its requirements, and
 * its unlocked and claimed flags. CheckUnlocked ANDs the requirements together and latches the
 * result, GetUnlockedRatio averages their progress, and Unlock lets the manager set the flag
 * directly when loading or forcing an unlock.
 */
#region

using System.Collections.Generic;
using Assets.ExternalAssets.DorlaVia.EditorUtils.EditorAtributes;
using Assets.Scripts.Core.Unlockables.Requirements;
using UnityEngine;

#endregion


namespace Assets.Scripts.Core.Unlockables.Achievements
{
    [System.Serializable]
    public class Achievement : IAchievement, IUnlockable
    {
        // -=-=-=-=-=-=-=-=-=-=-=-=-=- PUBLIC -=-=-=-=-=-=-=-=-=-=-=-=-=- //
        public ARequirement[] Requirements { get { return _requirements; } }
        public bool Unlocked { get { return _unlocked; } }
        public bool Claimed { get { return _claimed; } set { _claimed = value; } }
        public bool JustUnlockedFlag { get { return _justUnlockedFlag; } set { _justUnlockedFlag = value; } }
        public object Param { get { return _param; } set { _param = value; } }
        public List<AchievementGroup> Groups { get { return _groups; } set { _groups = value; } }

        public Achievement()
        {
            _unlocked = false;
            _justUnlockedFlag = false;
        }


        /// <summary>
        /// Once unlocked, the method returns true at once without touching requirements or
        /// JustUnlockedFlag, so that flag is set only on the call that makes the change.
        /// </summary>
        public bool CheckUnlocked(bool deepCheck = false)
        {
            if (_unlocked)
            {
                return _unlocked;
            }
            // Starts as true and is cleared by the first failing requirement, so an achievement
            // with no requirements unlocks on its first check.
            _unlocked = true;
            if (deepCheck)
            {
                // A deep check asks each requirement to evaluate its source. Requirements before
                // the failing one keep any unlock they latched, and those after it are not
                // evaluated.
                for (var i = 0; i < _requirements.Length; i++)
                {
                    var rqmRes = _requirements[i].CheckUnlocked(deepCheck);
                    if (!rqmRes)
                    {
                        _unlocked = false;
                        break;
                    }
                }
            }
            else
            {
                // A shallow check only reads each requirement's cached Unlocked flag.
                for (var i = 0; i < _requirements.Length; i++)
                {
                    var rqmRes = _requirements[i].Unlocked;
                    if (!rqmRes)
                    {
                        _unlocked = false;
                        break;
                    }
                }
            }
            if (_unlocked)
            {
                _justUnlockedFlag = true;
            }
            return _unlocked;
        }

        /// <summary>
        /// Takes the plain mean of the requirement ratios. Example: two requirements at 1 and 0.5
        /// give 0.75.
        /// </summary>
        public float GetUnlockedRatio()
        {
            if (_requirements.Length == 0)
            {
                return 1f;
            }
            var retVal = 0f;
            for (var i = 0; i < _requirements.Length; i++)
            {
                retVal += _requirements[i].GetUnlockedRatio();
            }
            return retVal/_requirements.Length;
        }

        public bool IsClaimable()
        {
            return _unlocked && !_claimed;
        }

        // -=-=-=-=-=-=-=-=-=-=-=-=-=- PRIVATE -=-=-=-=-=-=-=-=-=-=-=-=-=- //
        [SerializeField] private string _id;
        [SerializeField] private string _androidID;
        [SerializeField] private string _amazonID;
        [SerializeField] private string _iosID;
        [SerializeField] private string _webID;
        [SerializeField] private List<AchievementGroup> _groups;
        [SerializeField] private ARequirement[] _requirements;
        [SerializeField, DisableInInspector] private bool _unlocked;
        /// <summary>
        /// Not serialized with the achievement; the manager restores it from saved state and saves
        /// it whenever it changes.
        /// </summary>
        private bool _claimed;
        private bool _justUnlockedFlag;
        private object _param;

        #region IAchievement
        public string ID { get { return _id; } set { _id = value; } }

        public string AndroidID { get { return _androidID; } set { _androidID = value; } }

        public string AmazonID { get { return _amazonID; } set { _amazonID = value; } }

        public string IosID { get { return _iosID; } set { _iosID = value; } }

        public string WebID { get { return _webID; } set { _webID = value; } }
        #endregion

        #region IUnlockable
        /// <summary>
        /// Sets the flag without looking at requirements and without setting JustUnlockedFlag.
        /// </summary>
        public void Unlock()
        {
            _unlocked = true;
        }
        #endregion

    }
}
