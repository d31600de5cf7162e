/*
 * Lets callers ask whether a match is locked without depending on the match classes.
 */
namespace Assets.ExternalAssets.DorlaVia.CampaignSystem
{
    public interface ISeasonMatch
    {
        bool IsLocked { get; }
    }
}
