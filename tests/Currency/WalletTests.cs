/*
 * Checks the Currency wallet: spending beyond the balance is refused, adding fires the change
 * signals in a fixed order with balance and difference, and saved balances return in a new game.
 * StartGame, also used by the display tests, resets the host, loads a Game scene holding a new
 * wallet and runs one frame before handing it back.
 */
using System.Collections.Generic;
using Assets.Scripts.Core;
using Assets.Scripts.Core.Dough;
using UnityEngine;
using Xunit;
using GameTests.View;
using Wallet = Assets.Scripts.Core.Dough.Currency;

namespace GameTests.Currency
{
    public class WalletTests
    {
        public WalletTests()
        {
            ViewHost.FreshEngine();
            StartGame();
        }

        // A new run of the game: a clean engine, the singleton's statics as at process start, the wallet in the scene.
        internal static Wallet StartGame()
        {
            Host.Reset();
            Wallet wallet = null;
            // The wallet is created inside the scene loader, so it exists only once LoadScene has
            // run the callback.
            Host.LoadScene("Game", () => wallet = new GameObject("Currency").AddComponent<Wallet>());
            // One frame lets the wallet finish starting up before it is used or returned.
            Host.Frame();
            return wallet;
        }

        [Fact]
        public void SpendingMoreThanTheBalanceIsRefusedAndLeavesItUnchanged()
        {
            var wallet = Wallet.Instance;
            wallet.AddCurrencyLocal(CurrencyID.Coins, 100);

            // 150 against a balance of 100 is refused and the balance stays 100; with 0 diamonds
            // even 1 cannot be paid.
            Assert.False(wallet.SpendCurrencyLocal(CurrencyID.Coins, 150));
            Assert.Equal(100, wallet.GetCurrency(CurrencyID.Coins));
            Assert.False(wallet.SpendCurrencyLocal(new CurrencyAmount(CurrencyID.Diamonds, 1)));
            Assert.Equal(0, wallet.GetCurrency(CurrencyID.Diamonds));

            // Spending exactly the balance is allowed and leaves 0.
            Assert.True(wallet.SpendCurrency(CurrencyID.Coins, 100));
            Assert.Equal(0, wallet.GetCurrency(CurrencyID.Coins));
        }

        [Fact]
        public void AddingFiresTheChangeSignalsWithTheDifferenceAndIsSaved()
        {
            var wallet = Wallet.Instance;
            var changes = new List<string>();
            wallet.SignalOnCurrencyChange.AddListener((id, balance, difference, position) => changes.Add("currency " + id + " " + balance + " " + difference + " " + position.x));
            wallet.SignalOnCoinsChange.AddListener((balance, difference, position) => changes.Add("coins " + balance + " " + difference));
            wallet.SignalOnCurrencyDisplayValueChange.AddListener((id, value, difference) => changes.Add("display " + id + " " + value + " " + difference));

            // Each add fires the currency signal, then the coins signal for coins, then the
            // display signal; the first carries x = 5 from its position, the others 0.
            wallet.AddCoins(30, new Vector3(5, 0, 0));
            wallet.AddCurrency(new CurrencyAmount(CurrencyID.Coins, 20), true);
            // Adding diamonds fires the currency and display signals but not the coins signal.
            wallet.AddCurrencyLocal(CurrencyID.Diamonds, 7);
            wallet.Save();

            Assert.Equal(new[]
            {
                "currency Coins 30 30 5", "coins 30 30", "display Coins 30 30",
                "currency Coins 50 20 0", "coins 50 20", "display Coins 50 20",
                "currency Diamonds 7 7 0", "display Diamonds 7 7"
            }, changes);

            // A new game must reload the saved 50 coins and 7 diamonds.
            wallet = StartGame();
            Assert.Equal(50, wallet.GetCurrency(CurrencyID.Coins));
            Assert.Equal(7, wallet.GetCurrency(CurrencyID.Diamonds));
        }
    }
}
