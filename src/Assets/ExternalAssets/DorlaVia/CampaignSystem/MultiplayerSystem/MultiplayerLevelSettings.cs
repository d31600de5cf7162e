namespace Assets.ExternalAssets.DorlaVia.CampaignSystem.MultiplayerSystem
{
    // A league match: the league (season) and its match that the Level screen plays.
    public class MultiplayerLevelSettings : ICampaignLevelSettings
    {
        public string SeasonID { get; set; }
        public string MatchID { get; set; }
    }
}
