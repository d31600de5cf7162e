/*
 * Turns preset match IDs into strings, and turns strings back into table positions. The enum
 * position is the index into a parallel string table, so ID value n reads entry n. Custom is 0 and
 * maps to null. CampaignMatchPresetID serializes the chosen preset alongside a Value string.
 * Setting a non-Custom preset overwrites Value from the table, while Custom leaves Value as it
 * was.
 */
using System;
using UnityEngine;
using UnityEngine.Serialization;

namespace Assets.ExternalAssets.DorlaVia.CampaignSystem.IDs
{
    public class CampaignMatchIDs
    {
        //---- FIELDS ----
        #region ID Defines

        public enum ID
        {
            Custom,
            CampMatch1,
            CampMatch2,
            CampMatch3,
            CampMatch4,
            CampMatch5,
            CampMatch6,
            CampMatch7,
            CampMatch8,
            CampMatch9,
            CampMatch10,
            CampMatch11,
            CampMatch12,
            CampMatch13,
            CampMatch14,
            CampMatch15,
            CampMatch16,
            CampMatch17,
            CampMatch18,
            CampMatch19
        }

        #endregion
        /// <summary>
        /// Order must match the ID enum exactly; for example, CampMatch3 is 3, so entry 3 gives
        /// "_cmat3".
        /// </summary>
        private static readonly string[] CampaignMatchStrings =
        {
            null,
            "_cmat1",
            "_cmat2",
            "_cmat3",
            "_cmat4",
            "_cmat5",
            "_cmat6",
            "_cmat7",
            "_cmat8",
            "_cmat9",
            "_cmat10",
            "_cmat11",
            "_cmat12",
            "_cmat13",
            "_cmat14",
            "_cmat15",
            "_cmat16",
            "_cmat17",
            "_cmat18",
            "_cmat19"
        };

        //---- FUNCTIONS ----
        public static string ToString(ID campaignMatchID)
        {
            var index = (int) campaignMatchID;
            // Values at or past the table length give null instead of throwing.
            return index >=   CampaignMatchStrings.Length ? null : CampaignMatchStrings[index];
        }
        
        public static int getIndex(string cmpString)
        {
            // This returns -1 for an unknown string. A null argument returns 0, because the null
            // entry matches, and 0 is the position of Custom.
            return Array.IndexOf(CampaignMatchStrings, cmpString);
        }
    }

    [Serializable]
    public class CampaignMatchPresetID
    {
        [SerializeField] private CampaignMatchIDs.ID _presetID;
        public string Value;

        //---- PROPERTIES ----
        public CampaignMatchIDs.ID PresetID
        {
            get { return _presetID; }
            set
            {
                _presetID = value;
                // Keeping Value under Custom lets a hand-entered string survive a change of
                // preset.
                if (_presetID != CampaignMatchIDs.ID.Custom)
                {
                    Value = CampaignMatchIDs.ToString(_presetID);
                }
            }
        }

        public void UpdateIDs()
        {
            // Self-assignment reruns the setter to rebuild Value from _presetID, which is needed
            // when the field was filled without going through the property, as on deserialization.
            PresetID = PresetID;
        }
        
        public override string ToString()
        {
            // Holds null while PresetID is Custom and no Value has been entered.
            return Value;
        }
    }
}
