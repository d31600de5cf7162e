using System.Collections.Generic;
using Assets.Scripts.Core.Unlockables.Requirements;

namespace Assets.Scripts.Core.Unlockables.Achievements
{
    public interface IAchievement : IUnlockable
    {
        /// <summary>
        /// Different sets of data this achievemnt belongs to.
        /// </summary>
        List<AchievementGroup> Groups { get; set; }
        bool Claimed { get; set; }
        string ID { get; set; }

        /// <summary>
        /// Google Play store achievement ID.
        /// </summary>
        string AndroidID { get; set; }

        /// <summary>
        /// Amazon store achievement ID.
        /// </summary>
        string AmazonID { get; set; }

        /// <summary>
        /// Apple store achievement ID.
        /// </summary>
        string IosID { get; set; }

        /// <summary>
        /// Web achievements ID.
        /// </summary>
        string WebID { get; set; }

        /// <summary>
        /// A flag indicating if this achievement was unlocked in this session.
        /// </summary>
        bool JustUnlockedFlag { get; set; }

        /// <summary>
        /// Any object (default null). Useful when you want to keep track of a custom object when an achievement progress or unlock callback is called.
        /// </summary>
        object Param { get; set; }

        /// <summary>
        /// Force unlock this achievement.
        /// </summary>
        void Unlock();

        /// <summary>
        /// A sequence of achievement requirements.
        /// </summary>
        ARequirement[] Requirements { get; }

        bool IsClaimable();
    }
}
