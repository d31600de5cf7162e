/*
 * Checks CurrencyDisplay's text, colour, icon and switch to a free price, and that
 * CurrencyController keeps a display in step with the wallet only while AutoUpdate is on. Each
 * test starts a fresh game with a wallet whose definitions give coins a sprite and yellow text;
 * diamonds get no definition here.
 */
using Assets.Scripts.Core.Dough;
using Assets.Scripts.Core.Dough.View;
using Assets.Scripts.Utils.I2Utils;
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using GameTests.View;
using Wallet = Assets.Scripts.Core.Dough.Currency;

namespace GameTests.Currency
{
    public class CurrencyDisplayTests
    {
        private readonly Wallet _wallet;
        /// <summary>
        /// A 4x4 generated sprite, compared by reference to prove the icon comes from the coin
        /// definition.
        /// </summary>
        private readonly Sprite _coinSprite = Sprite.Create(new Texture2D(4, 4), new Rect(0, 0, 4, 4), Vector2.zero);

        public CurrencyDisplayTests()
        {
            ViewHost.FreshEngine();
            _wallet = WalletTests.StartGame();
            _wallet.Definitions.List.Add(new CurrencyDefinition { ID = CurrencyID.Coins, Sprite = _coinSprite, TextColor = Color.yellow });
        }

        private static CurrencyDisplay BuildDisplay(GameObject go)
        {
            var display = go.AddComponent<CurrencyDisplay>();
            display.TextField = new GameObject("Amount").AddComponent<Text>();
            // The Localize shares the amount's Text, since the free price is shown through it on
            // that same text.
            display.TextFieldLoc = display.TextField.gameObject.AddComponent<Localize>();
            display.CurrencyImage = new GameObject("Icon").AddComponent<Image>();
            display.FreeTerm = new I2TermSelector { Term = "Shop/Free" };
            return display;
        }

        [Fact]
        public void DisplayFormatsTheAmountAndSwitchesToFree()
        {
            var display = BuildDisplay(new GameObject("Price"));
            // Turns on the suffix and the definition's text colour, both checked below.
            display.UseTextAdditions = true;
            display.Sufix = " c";
            display.UpdateTextColor = true;

            display.SetCurrency(new CurrencyAmount(CurrencyID.Coins, 1234567));
            Assert.Equal("1,234,567 c", display.TextField.text);
            Assert.Equal(Color.yellow, display.TextField.color);
            // While an amount is shown the Localize is disabled, so the number is not replaced by
            // a term.
            Assert.False(display.TextFieldLoc.enabled);
            Assert.Same(_coinSprite, display.CurrencyImage.sprite);
            Assert.True(display.CurrencyImage.enabled);

            // The free price enables the Localize with the Shop/Free term and hides the icon.
            display.SetPriceToFree();
            Assert.True(display.TextFieldLoc.enabled);
            Assert.Equal("Shop/Free", display.TextFieldLoc.Term);
            Assert.False(display.CurrencyImage.enabled);

            // Diamonds have no definition here, so the icon stays off; the negative amount keeps
            // its sign and the suffix.
            display.SetCurrency(CurrencyID.Diamonds, -50);
            Assert.Equal("-50 c", display.TextField.text);
            Assert.False(display.TextFieldLoc.enabled);
            Assert.False(display.CurrencyImage.enabled);
        }

        [Fact]
        public void ControllerFollowsTheWalletOnlyWhileAutoUpdating()
        {
            var go = new GameObject("Overlay coins");
            // The object stays inactive while the controller is wired, so its first refresh
            // happens on activation, with 1500 coins already in the wallet.
            go.SetActive(false);
            var display = BuildDisplay(go);
            var controller = go.AddComponent<CurrencyController>();
            controller.Display = display;
            _wallet.AddCurrencyLocal(CurrencyID.Coins, 1500);
            go.SetActive(true);
            Assert.Equal("1,500", display.TextField.text);

            // While AutoUpdate is on, a wallet change reaches the display: 1500 + 500 shows as
            // 2,000.
            _wallet.AddCoins(500, Vector3.zero);
            Assert.Equal("2,000", display.TextField.text);

            // With AutoUpdate off, the set value 3 stays although the wallet drops to 1000.
            controller.AutoUpdate = false;
            controller.SetCurrency(CurrencyID.Coins, 3);
            _wallet.SpendCurrencyLocal(CurrencyID.Coins, 1000);
            Assert.Equal("3", display.TextField.text);
        }
    }
}
