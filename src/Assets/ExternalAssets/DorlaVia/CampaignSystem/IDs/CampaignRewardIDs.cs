/*
 * Maps preset reward IDs to strings through a table indexed by the enum value, with Custom at 0
 * mapping to null. CampaignRewardPresetID stores the chosen preset and a Value string that its
 * setter refreshes for every preset except Custom. Unlike the match IDs, this file has no reverse
 * lookup from string to index.
 */
using System;
using UnityEngine;
using UnityEngine.Serialization;

namespace Assets.ExternalAssets.DorlaVia.CampaignSystem.IDs
{
    public class CampaignRewardIDs
    {
        //---- FIELDS ----
        #region ID Defines

        public enum ID
        {
            Custom,
            Reward1,
            Reward2,
            Reward3,
            Reward4,
            Reward5,
            Reward6,
            Reward7,
            Reward8,
            Reward9,
            Reward10,
            Reward11,
            Reward12,
            Reward13,
            Reward14,
            Reward15,
            Reward16,
            Reward17,
            Reward18,
            Reward19
        }

        #endregion

        /// <summary>
        /// Entry n belongs to enum value n; for example, Reward5 is 5 and reads "_rwd5", so
        /// reordering either side breaks the pairing.
        /// </summary>
        private static readonly string[] CampaignRewardStrings =
        {
            null,
            "_rwd1",
            "_rwd2",
            "_rwd3",
            "_rwd4",
            "_rwd5",
            "_rwd6",
            "_rwd7",
            "_rwd8",
            "_rwd9",
            "_rwd10",
            "_rwd11",
            "_rwd12",
            "_rwd13",
            "_rwd14",
            "_rwd15",
            "_rwd16",
            "_rwd17",
            "_rwd18",
            "_rwd19"
        };

        //---- FUNCTIONS ----
        public static string ToString(ID campaignRewardID)
        {
            var index = (int) campaignRewardID;
            // Out-of-range values return null rather than throwing.
            return index >= CampaignRewardStrings.Length ? null : CampaignRewardStrings[index];
        }
    }

    [Serializable]
    public class CampaignRewardPresetID
    {
        [SerializeField] private CampaignRewardIDs.ID _presetID;
        public string Value;

        //---- PROPERTIES ----
        public CampaignRewardIDs.ID PresetID
        {
            get { return _presetID; }
            set
            {
                _presetID = value;
                // Custom keeps whatever Value already holds.
                if (_presetID != CampaignRewardIDs.ID.Custom)
                {
                    Value = CampaignRewardIDs.ToString(_presetID);
                }
            }
        }

        public void UpdateIDs()
        {
            // Reassigning PresetID to itself pushes the stored preset back through the setter to
            // recompute Value.
            PresetID = PresetID;
        }
    }
}
