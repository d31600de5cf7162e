/*
 * Serializable container for a list of chest slot rewards.
 */
using System;
using System.Collections.Generic;

namespace Assets.Scripts.Playfab.Data
{
    [Serializable]
    public class ChestsData
    {
        public List<ChestSlotReward> SlotRewards;
    }
}
