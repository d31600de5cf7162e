/*
 * Server-side form of the slot rewards: the chest as a string, the slot as an int, plus a time
 * value.
 */
using System;
using System.Collections.Generic;

namespace Assets.Scripts.Playfab.Data
{
    public class ChestsServerData
    {
        public List<ChestSlotServerReward> SlotRewards;
    }

    [Serializable]
    public class ChestSlotServerReward
    {
        public string Chest;
        public int SlotId;
        public int Time;
    }
}
