/*
 * Contract for an achievement: an unlockable with platform-specific IDs, the AchievementGroup
 * check groups it belongs to, claimed and just-unlocked flags, an untyped parameter and an array
 * of requirements.
 */
using System.Collections.Generic;
using DorlaVia.Unlockables.Requirements;

namespace DorlaVia.Unlockables.Achievements
{
    public interface IAchievement : IUnlockable
    {
        List<AchievementGroup> Groups { get; set; }
        bool Claimed { get; set; }
        string ID { get; set; }
        string AndroidID { get; set; }
        string AmazonID { get; set; }
        string IosID { get; set; }
        string WebID { get; set; }
        object Param { get; set; }
        void Unlock();
        bool JustUnlockedFlag { get; set; }
        ARequirement[] Requirements { get; }
        bool IsClaimable();
    }
}
