/*
 * Carries a campaign match's season and match IDs, fixed at construction, for code taking
 * ICampaignLevelSettings.
 */
using Assets.ExternalAssets.DorlaVia.CampaignSystem;

namespace Assets.Scripts.SoccerMatchManager
{
    public class CampaignLevelSettings : ICampaignLevelSettings
    {
        public string SeasonID { get; private set; }
        public string MatchID { get; private set; }

        public CampaignLevelSettings(string seasonID, string matchID)
        {
            SeasonID = seasonID;
            MatchID = matchID;
        }
    }
}
