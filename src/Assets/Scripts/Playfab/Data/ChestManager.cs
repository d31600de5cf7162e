/*
 * Holds the chest slot rewards in memory and copies them into the player's chest slots.
 * SetSlotRewards replaces the list, AddChestsToSlots writes each reward's chest into its slot, and
 * lookup and removal match rewards by slot id.
 */
using System.Collections.Generic;
using Assets.Scripts.Core;
using Assets.Scripts.Data;
using Assets.Scripts.Objects.Chests;
using UnityEngine;

namespace Assets.Scripts.Playfab.Data
{
    public class ChestManager : Singleton<ChestManager>
    {
        public List<ChestSlotReward> SlotRewards { get; set; }

        public void SetSlotRewards(List<ChestSlotReward> rewards)
        {
            SlotRewards = rewards;
        }
        public void AddChestsToSlots(bool isNewChest = true)
        {
            if (SlotRewards == null || SlotRewards.Count == 0)
                return;

            for (int i = 0; i < SlotRewards.Count; i++)
            {
                var rewardData = SlotRewards[i];
                var slot = GlobalData.TruhlyData.GetTruhlaBySlotID(rewardData.SlotId);
                // Unknown slots and slots already holding the same chest are skipped, so their
                // NewFlag is left unchanged on repeated calls.
                if (slot == null || slot.ChestID == rewardData.ChestId) continue;
                slot.Set(rewardData.ChestId);
                slot.NewFlag = isNewChest;
            }
        }

        /// <summary>
        /// Returns the first reward for the slot, or null when none matches or no list is set.
        /// </summary>
        public ChestSlotReward GetSlotReward(ChestSlotID slotID)
        {
            if(SlotRewards != null)
                for(int i = 0; i < SlotRewards.Count; i++)
                {
                    var reward = SlotRewards[i];
                    if (reward.SlotId == slotID)
                        return reward;
                }
            return null;
        }

        public void RemoveSlotReward(ChestSlotID slotID)
        {
            if (SlotRewards != null)
                for (int i = SlotRewards.Count - 1; i >= 0; i--)
                {
                    var reward = SlotRewards[i];
                    if (reward.SlotId == slotID)
                        SlotRewards.RemoveAt(i);
                }
        }

        public void DebugChestContent()
        {
        }
    }
}
