/*
 * Checks the tournament bet picker against the bets in the copied title data. The backend manager
 * must finish loading before the picker starts. Plus and minus step through the bets, and the
 * token and price displays follow the current bet. The start button stores the chosen index in the
 * application data.
 */
using Assets.Scripts.Core.Dough.View;
using Assets.Scripts.Data;
using Assets.Scripts.Graphic;
using Assets.Scripts.Playfab;
using Assets.Scripts.UI;
using GameTests.View;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace GameTests.Leaderboards
{
    public class TournamentBetTests
    {
        [Fact]
        public void TheBetPickerStepsThroughTheServersBetsAndTheStartButtonKeepsTheChosenOne()
        {
            ViewHost.FreshEngine();
            ViewHost.CopyTitleData();
            new GameObject("SoundModel").AddComponent<SoundModel>();
            var manager = new GameObject("PlayfabManager").AddComponent<PlayfabManager>();
            ViewHost.FramesUntil(() => !manager.IsLoading);

            var go = new GameObject("BetPicker");
            go.SetActive(false);
            var picker = go.AddComponent<TournamentBetPicker>();
            picker.PlusButton = new GameObject("Plus").AddComponent<Button>();
            picker.MinusButton = new GameObject("Minus").AddComponent<Button>();
            picker.StartMatchButton = new GameObject("Start").AddComponent<Button>();
            picker.TokensDisplay = new GameObject("Tokens").AddComponent<ValueDisplay>();
            picker.TokensDisplay.AmountText = picker.TokensDisplay.gameObject.AddComponent<Text>();
            picker.PriceDisplay = new GameObject("Price").AddComponent<CurrencyDisplay>();
            picker.PriceDisplay.TextField = picker.PriceDisplay.gameObject.AddComponent<Text>();
            go.SetActive(true);

            // On the first bet the minus button is off.
            Assert.False(picker.MinusButton.interactable);
            // Two steps up and one down leave the second bet chosen, which is index 1.
            picker.PlusButton.onClick.Invoke();
            picker.PlusButton.onClick.Invoke();
            picker.MinusButton.onClick.Invoke();

            Assert.Equal("2", picker.TokensDisplay.AmountText.text);
            // That bet shows 2 tokens at a price of 200.
            Assert.Equal("200", picker.PriceDisplay.TextField.text);
            picker.StartMatchButton.onClick.Invoke();
            // Pressing start saves index 1 into the application data.
            Assert.Equal(1, GlobalData.ApplicationData.TournamentBetIndex);
        }
    }
}
