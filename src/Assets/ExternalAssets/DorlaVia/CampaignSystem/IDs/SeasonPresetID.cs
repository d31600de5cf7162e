/*
 * Stores a season preset and a Value string, filling Value from SeasonIDs.ToString whenever the
 * preset is not Custom.
 */
using System;
using UnityEngine;
namespace Assets.ExternalAssets.DorlaVia.CampaignSystem.IDs
{
    [Serializable]
    public class SeasonPresetID
    {
        [SerializeField] private SeasonIDs.ID _presetID;
        public string Value;

        //---- PROPERTIES ----
        public SeasonIDs.ID PresetID
        {
            get { return _presetID; }
            set
            {
                _presetID = value;
                if (_presetID != SeasonIDs.ID.Custom)
                {
                    Value = SeasonIDs.ToString(_presetID);
                }
            }
        }

        public void UpdateIDs()
        {
            // Running the setter again refreshes Value from the current preset.
            PresetID = PresetID;
        }
    }
}
