/*
 * Checks that ChestManager places the server's slot rewards into the saved chest slots and removes
 * rewards by slot. Two rewards name Slot1 and one names Slot3; after AddChestsToSlots, Slot3 holds
 * a new Gold chest and Slot2 is reported as free. Removing Slot1's rewards leaves Slot3's
 * untouched.
 */
using System.Collections.Generic;
using Assets.Scripts.Data;
using Assets.Scripts.Objects.Chests;
using Assets.Scripts.Playfab.Data;
using UnityEngine;
using Xunit;
using GameTests.View;

namespace GameTests.Currency
{
    public class ChestSlotTests
    {
        [Fact]
        public void SlotsTakeTheServersChestsAndRemovingASlotsRewardsRemovesEveryOneOfThem()
        {
            ViewHost.FreshEngine();
            Host.LoadScene("Game", () => new GameObject("Chests").AddComponent<ChestManager>());
            var manager = ChestManager.Instance;
            manager.SetSlotRewards(new List<ChestSlotReward>
            {
                new ChestSlotReward { SlotId = ChestSlotID.Slot1, ChestId = ChestID.Wooden },
                new ChestSlotReward { SlotId = ChestSlotID.Slot1, ChestId = ChestID.Silver },
                new ChestSlotReward { SlotId = ChestSlotID.Slot3, ChestId = ChestID.Gold }
            });
            manager.AddChestsToSlots();

            Truhla slot = GlobalData.TruhlyData.GetTruhlaBySlotID(ChestSlotID.Slot3);
            Assert.Equal(ChestID.Gold, slot.ChestID);
            Assert.True(slot.NewFlag);
            // Slot1 and Slot3 are filled, so Slot2 is the free slot returned.
            Assert.Equal(ChestSlotID.Slot2, GlobalData.TruhlyData.GetFreeChestSlot());

            manager.RemoveSlotReward(ChestSlotID.Slot1);

            // GetSlotReward is null only if both Slot1 entries were removed, not just the first.
            Assert.Null(manager.GetSlotReward(ChestSlotID.Slot1));
            Assert.Equal(ChestID.Gold, manager.GetSlotReward(ChestSlotID.Slot3).ChestId);
        }
    }
}
