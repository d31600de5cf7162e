/*
 * Kind of conditional reward: a plain Reward (0), or an OR (1) or AND (2) combination.
 */
using UnityEngine;

namespace Assets.Scripts.Core.Dough.Rewarding
{
    [System.Serializable]
    public enum ConditionalRewardType : int
    {
        Reward = 0,
        OR = 1,
        AND = 2
    }
}
