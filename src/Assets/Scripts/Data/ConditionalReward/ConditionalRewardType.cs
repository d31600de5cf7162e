/*
 * Kind of conditional reward: Currency, Card, OR, or AND, valued 0 to 3.
 */
using UnityEngine;

namespace Assets.Scripts.Data.ConditionalReward
{
    [System.Serializable]
    public enum ConditionalRewardType : int
    {
        Currency = 0,
        Card = 1,
        OR = 2,
        AND = 3
    }
}
