/*
 * Numbers up to forty teams; Undefined is 0 and each later member takes the next integer, so
 * Team01 is 1 and Team40 is 40.
 */
using UnityEngine;

namespace Assets.ExternalAssets.DorlaVia.CupSystem.Teams
{
    /// <summary>
    /// Unique Team ID assignet to team.
    /// </summary>
    public enum TeamID : int
    {
        /// <summary>
        /// Values follow declaration order, so inserting a member shifts every later value and
        /// changes what an integer cast to TeamID refers to.
        /// </summary>
        Undefined = 0,
        Team01,
        Team02,
        Team03,
        Team04,
        Team05,
        Team06,
        Team07,
        Team08,
        Team09,
        Team10,
        Team11,
        Team12,
        Team13,
        Team14,
        Team15,
        Team16,
        Team17,
        Team18,
        Team19,
        Team20,
        Team21,
        Team22,
        Team23,
        Team24,
        Team25,
        Team26,
        Team27,
        Team28,
        Team29,
        Team30,
        Team31,
        Team32,
        Team33,
        Team34,
        Team35,
        Team36,
        Team37,
        Team38,
        Team39,
        Team40
    }
}
