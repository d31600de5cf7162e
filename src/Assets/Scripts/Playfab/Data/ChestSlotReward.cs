/*
 * A serializable pairing of a chest slot with a chest id.
 */
using System;
using Assets.Scripts.Objects.Chests;

namespace Assets.Scripts.Playfab.Data
{
    [Serializable]
    public class ChestSlotReward
    {
        public ChestSlotID SlotId;
        public ChestID ChestId;
    }
}
