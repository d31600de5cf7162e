namespace Assets.ExternalAssets.DorlaVia.CampaignSystem.UnlockRequirement
{
    public interface IUnlockRquirement
    {
        /// <summary>
        /// Returns true if this unlock requiriment is enabled.
        /// </summary>
        bool IsEnabled { get; }

        /// <summary>
        /// Link resource this requirement with the match script (source).
        /// </summary>
        /// <param name="aCampaignsManager">Match script that will have this requirement.</param>
        void LinkToSourceObject(ACampaignsManager aCampaignsManager);

        /// <summary>
        /// Unlinks this unlocked requirement from any source object and clears the references.
        /// </summary>
        void UnlinkFromSourceObject();

        /// <summary>
        /// Returns true if its unlocked.
        /// </summary>
        bool Unlocked { get; }

        /// <summary>
        /// Returns the fraction (0..1) that represnt the progress towards unlocking it.
        /// </summary>
        float Progress { get; }
    }
}
