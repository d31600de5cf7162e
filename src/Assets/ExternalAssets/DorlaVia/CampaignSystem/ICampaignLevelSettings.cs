/*
 * Identifies a level to play by the IDs of its season and its match.
 */
namespace Assets.ExternalAssets.DorlaVia.CampaignSystem
{
    public interface ICampaignLevelSettings
    {
        string SeasonID { get; }
        string MatchID { get; }
    }
}
