/*
 * A serializable progress record for one match, whose setters raise OnChangeEvent only when the
 * value actually changes.
 */
using System;
using Assets.ExternalAssets.DorlaVia.CampaignSystem.ChangeType;
using UnityEngine;

namespace Assets.ExternalAssets.DorlaVia.CampaignSystem.Match
{
    /// <summary>
    /// The saved data of a season's match: unlocked and the stars won.
    /// </summary>
    [Serializable]
    public class ASeasonMatchSO : ISeasonMatchSO
    {
        [SerializeField] private string _id;
        [SerializeField] private bool _unlocked;
        [SerializeField] private int _stars;

        public string ID
        {
            get { return _id; }
            set { _id = value; }
        }

        public bool Unlocked
        {
            get { return _unlocked; }
            set
            {
                // Writing the same value returns early, so it raises no event.
                if (_unlocked == value) return;
                _unlocked = value;
                if (OnChangeEvent != null) OnChangeEvent(CampMatchSOChangeType.Unlock);
            }
        }

        public int Stars
        {
            get { return _stars; }
            set
            {
                if (_stars == value) return;
                _stars = value;
                if (OnChangeEvent != null) OnChangeEvent(CampMatchSOChangeType.Stars);
            }
        }

        public Action<CampMatchSOChangeType> OnChangeEvent { get; set; }

        /// <summary>
        /// This writes the fields directly, so a reset raises no change event, and it leaves ID
        /// unchanged.
        /// </summary>
        public virtual void WriteDefaults()
        {
            _unlocked = false;
            _stars = 0;
        }
    }
}
