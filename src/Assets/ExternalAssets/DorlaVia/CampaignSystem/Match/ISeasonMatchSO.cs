using Assets.ExternalAssets.DorlaVia.CampaignSystem.ChangeType;
using System;

namespace Assets.ExternalAssets.DorlaVia.CampaignSystem.Match
{
    public interface ISeasonMatchSO
    {
        /// <summary>
        /// Unique identifier
        /// </summary>
        string ID { get; set; }

        /// <summary>
        /// Indicates if match is unlocked.
        /// </summary>
        bool Unlocked { get; set; }

        /// <summary>
        /// Number of stars obtained for this match.
        /// </summary>
        int Stars { get; set; }

        Action<CampMatchSOChangeType> OnChangeEvent { get; set; }

        /// <summary>
        /// Writes the default values in save data.
        /// </summary>
        void WriteDefaults();
    }
}
