/*
 * These are the kinds of change that a season's saved data reports through its OnChangeEvent.
 */
namespace Assets.ExternalAssets.DorlaVia.CampaignSystem
{
    public enum CampaignSOChangeType
    {
        Unlock,
        Complete,
        Stars
    }
}
