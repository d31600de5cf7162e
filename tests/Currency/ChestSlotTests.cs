using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Assets.Scripts.Core;
using Assets.Scripts.Core.Dough;
using Assets.Scripts.Core.Dough.Rewarding;
using Assets.Scripts.Data;
using Assets.Scripts.Data.ConditionalReward;
using Assets.Scripts.Objects.Chests;
using Assets.Scripts.Objects.LeveledCards;
using Assets.Scripts.Playfab.Data;
using UnityEngine;
using Xunit;
using Wallet = Assets.Scripts.Core.Dough.Currency;

namespace GameTests.Currency
{
    public class ChestSlotTests
    {
        private readonly SoccerCurrency _wallet;

        public ChestSlotTests()
        {
            Host.Reset();
            Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "chests-" + Path.GetRandomFileName());
            Directory.CreateDirectory(Application.persistentDataPath);

            SoccerCurrency wallet = null;
            Host.LoadScene("Game", () =>
            {
                var go = new GameObject("Currency");
                go.SetActive(false);
                wallet = go.AddComponent<SoccerCurrency>();
                wallet.Chests = new[] { GoldChest(ChestSecondaryID.Base, 100), GoldChest(ChestSecondaryID.Better, 700) };
                go.SetActive(true);
                new GameObject("Chests").AddComponent<ChestManager>();
            });
            _wallet = wallet;
        }

        private static Chest GoldChest(ChestSecondaryID secondaryID, long coins)
        {
            var chest = ScriptableObject.CreateInstance<Chest>();
            chest.ChestID = ChestID.Gold;
            chest.SecondaryID = secondaryID;
            chest.ConditionalReward = new ConditionalRewardLevel3
            {
                Type = ConditionalRewardType.AND,
                Rewards = { new ConditionalRewardLevel2 { Type = ConditionalRewardType.Currency, RandomCurrencyAmount = new RandomCurrencyAmount { CurrencyID = CurrencyID.Coins, Amount = coins } } }
            };
            return chest;
        }

        [Fact]
        public void SlotTakesTheServersChestAndOpeningItPaysItsRewards()
        {
            var manager = ChestManager.Instance;
            manager.SetSlotRewards(new List<ChestSlotReward> { new ChestSlotReward { SlotId = ChestSlotID.Slot2, ChestId = ChestID.Gold } });
            manager.AddChestsToSlots();

            Truhla slot = GlobalData.TruhlyData.GetTruhlaBySlotID(ChestSlotID.Slot2);
            Assert.Equal(ChestID.Gold, slot.ChestID);
            Assert.True(slot.NewFlag);
            Assert.Equal(ChestSlotID.Slot1, GlobalData.TruhlyData.GetFreeChestSlot());

            Assert.Same(_wallet, Wallet.Instance);
            Chest chest = _wallet.GetChest(slot.ChestID);
            var currencies = new List<CurrencyAmount>();
            var cards = new List<CardAmount>();
            chest.ConditionalReward.GenerateRewards(ref currencies, ref cards);
            currencies.ForEach(c => Wallet.Instance.AddCurrency(c, true));
            GlobalData.TruhlyData.ClearTruhlu(2);
            manager.RemoveSlotReward(ChestSlotID.Slot2);

            Assert.Equal(100, Wallet.Instance.GetCurrency(CurrencyID.Coins));
            Assert.Equal(ChestID.Undefined, slot.ChestID);
            Assert.Null(manager.GetSlotReward(ChestSlotID.Slot2));
        }

        [Fact]
        public void RemovingASlotsRewardsRemovesEveryOneOfThem()
        {
            var manager = ChestManager.Instance;
            manager.SetSlotRewards(new List<ChestSlotReward>
            {
                new ChestSlotReward { SlotId = ChestSlotID.Slot1, ChestId = ChestID.Wooden },
                new ChestSlotReward { SlotId = ChestSlotID.Slot1, ChestId = ChestID.Silver },
                new ChestSlotReward { SlotId = ChestSlotID.Slot3, ChestId = ChestID.Gold }
            });

            manager.RemoveSlotReward(ChestSlotID.Slot1);

            Assert.Null(manager.GetSlotReward(ChestSlotID.Slot1));
            Assert.Equal(ChestID.Gold, manager.GetSlotReward(ChestSlotID.Slot3).ChestId);
        }

        [Fact]
        public void ChestIsFoundByItsSecondaryID()
        {
            Assert.Equal(700, _wallet.GetChest(ChestID.Gold, ChestSecondaryID.Better).ConditionalReward.Rewards[0].RandomCurrencyAmount.Amount);
            Assert.Equal(100, _wallet.GetChest(ChestID.Gold, ChestSecondaryID.Base).ConditionalReward.Rewards[0].RandomCurrencyAmount.Amount);
            Assert.Null(_wallet.GetChest(ChestID.Gold, ChestSecondaryID.Worst));
        }
    }
}
