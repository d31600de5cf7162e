/*
 * Tests card upgrades from the album. StartOnAlbum registers a code-built UpgradeWindow and loads
 * the Game scene with managers, a wallet, the squad's presets and one album card. It then switches
 * to the Album screen and links that card to Welder. Each test adds copies and coins, clicks the
 * card's upgrade button to open the window, and clicks the window's button. It then checks the
 * cached card, the wallet, the texts, the hint animator's flags, and the files saved under each
 * storage key pair.
 */
using System.Collections.Generic;
using Assets.ExternalAssets.DorlaVia.View.Window;
using Assets.Scripts.Core;
using Assets.Scripts.Core.Saving;
using Assets.Scripts.Data;
using Assets.Scripts.Data.Cards;
using Assets.Scripts.Graphic.Hints;
using Assets.Scripts.Graphic.LeveledCards;
using Assets.Scripts.Objects.LeveledCards;
using Assets.Scripts.Objects.LeveledCards.Presets;
using Assets.Scripts.Screens.AlbumScreen;
using Assets.Scripts.Windows;
using GameTests.View;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Wallet = Assets.Scripts.Core.Dough.Currency;
using CurrencyID = Assets.Scripts.Core.Dough.CurrencyID;

namespace GameTests.Cards
{
    public class CardUpgradeTests
    {
        /// <summary>
        /// The album card is created in the Game scene build and linked to Welder once the Album
        /// screen is current.
        /// </summary>
        private CardController _albumCard;

        public CardUpgradeTests()
        {
            CardScene.FreshEngine();
        }

        // The game scene (managers, wallet, card presets) with the upgrade window as its prefab and one album card.
        private void StartOnAlbum()
        {
            // The builder runs when the window is opened, so each opening builds a fresh window
            // from this code.
            var link = ViewHost.Window(WindowID.UpgradeWindow, go =>
            {
                var window = go.AddComponent<UpgradeCardController>();
                window.CardController = CardScene.BuildCard(go.transform, "Card");
                // The window's own card copy has InAlbum set to false, apart from the album card.
                window.CardController.InAlbum = false;
                window.Upgradebutton = CardScene.Child<Button>(go, "Upgrade");
                // The hint is an Animator child of the window's upgrade button. The tests find it
                // by GetComponentInChildren and read its "Created" and "Destroy" flags.
                CardScene.Child<Animator>(window.Upgradebutton.gameObject, "Hint").gameObject.AddComponent<UpgradePlayerHintController>();
                window.PriceText = CardScene.Child<Text>(go, "Price");
                window.CardsNeededText = CardScene.Child<Text>(go, "Cards");
            });
            Host.LoadScene("Game", () =>
            {
                // The window link is handed to the managers so the window manager can open
                // UpgradeWindow.
                ViewHost.BuildManagers(link);
                new GameObject("Currency").AddComponent<Wallet>();
                CardScene.BuildPresets(CardScene.Squad);
                _albumCard = CardScene.BuildCard(new GameObject("Album").transform, "AlbumCard");
            });
            Game.ScreenMgr.ChangeScreen("Album");
            ViewHost.FramesUntil(() => Game.ScreenMgr.CurrentScreenID == "Album");
            _albumCard.LinkCard(CardID.Welder);
        }

        private static UpgradeCardController OpenedWindow()
        {
            var top = Game.WindowMgr.GetTopWindow(null);
            // No window gives null, and a top window that is not an upgrade window also gives null
            // through the as-cast.
            return top == null ? null : top.WindowController as UpgradeCardController;
        }

        [Fact]
        public void CardCollectedUntilReadyIsUpgradedFromItsWindowForItsPriceAndSaved()
        {
            StartOnAlbum();
            // One copy is not enough: a level 1 Welder needs two, as the "2/2" text below shows.
            CardUtils.UnlockAndAddCards(new List<CardAmount> { new CardAmount(CardID.Welder, 1) }, true);
            Assert.False(CardUpgradeConstants.IsReadyToUprgrade(CardID.Welder));
            CardUtils.AddCards(CardID.Welder, 1);
            Assert.True(CardUpgradeConstants.IsReadyToUprgrade(CardID.Welder));
            Assert.True(_albumCard.ReadyToUpgrade);
            var qualityBefore = Card.GetCachedCard(CardID.Welder).GetQuality();
            // 150 coins against a price of 100 leaves the 50 checked after the upgrade.
            Wallet.Instance.AddCurrencyLocal(CurrencyID.Coins, 150);

            _albumCard.View.UpgradeButton.onClick.Invoke();
            // The window opens over a frame, so the top window is read afterwards.
            Host.Frame();

            var window = OpenedWindow();
            Assert.NotNull(window);
            Assert.Equal(CardID.Welder, window.CardController.LinkedCardID);
            Assert.Equal("100", window.PriceText.text);
            Assert.Equal("2/2", window.CardsNeededText.text);
            var hint = window.Upgradebutton.GetComponentInChildren<Animator>();
            Assert.True(hint.GetBool("Created"));

            window.Upgradebutton.onClick.Invoke();

            var card = Card.GetCachedCard(CardID.Welder);
            Assert.Equal(2, card.Data.Level);
            Assert.Equal(0, card.Data.NumOfCardsOwned);
            // One upgrade adds 10 to the card's quality.
            Assert.Equal(qualityBefore + 10, card.GetQuality());
            Assert.Equal(50, Wallet.Instance.GetCurrency(CurrencyID.Coins));
            Assert.Equal("2", _albumCard.View.LevelNumText.text);
            // After the upgrade Welder has 0 copies, so the button is no longer interactable.
            Assert.False(window.Upgradebutton.interactable);
            Assert.False(hint.GetBool("Created"));
            Assert.True(hint.GetBool("Destroy"));

            var saved = new JSDataStorage<CardsSO>("crdt", "karty").Data;
            // InitializeAfterLoad is called on the loaded data before cards are looked up by name
            // with GetSO.
            saved.InitializeAfterLoad();
            Assert.Equal(2, saved.GetSO("Welder").Level);
            Assert.Equal(0, saved.GetSO("Welder").NumOfCards);
            Assert.True(saved.GetSO("Welder").Own);
            // Coins are saved under the ID that IDToSaveID gives, not under the enum itself.
            Assert.Equal(50, new JSDataStorage<Assets.Scripts.Core.Dough.CurrencySO>("currency", "penize").Data.Get(Assets.Scripts.Core.Dough.CurrencyUtils.IDToSaveID(CurrencyID.Coins)));
            Assert.True(new JSDataStorage<HintsSO>("hndt", "napovedy").Data.CardUpgradeBought);
            Assert.Equal(1, new JSDataStorage<StatsSO>("stdt", "statistiky").Data.CardUpgraded);
        }

        [Fact]
        public void UpgradeWithoutTheCoinsOrTheCopiesChangesNothing()
        {
            StartOnAlbum();
            CardUtils.UnlockAndAddCards(new List<CardAmount> { new CardAmount(CardID.Welder, 2) }, true);
            // 99 coins is one short of the 100 price, so the first click must leave level, copies
            // and coins as they were.
            Wallet.Instance.AddCurrencyLocal(CurrencyID.Coins, 99);
            _albumCard.View.UpgradeButton.onClick.Invoke();
            Host.Frame();
            var window = OpenedWindow();

            window.Upgradebutton.onClick.Invoke();

            Assert.Equal(1, CardData.GetCachedCardData(CardID.Welder).Level);
            Assert.Equal(2, CardData.GetCachedCardData(CardID.Welder).NumOfCardsOwned);
            Assert.Equal(99, Wallet.Instance.GetCurrency(CurrencyID.Coins));

            // Setting copies below the two needed, with coins to spare, checks the second
            // condition alone: 1099 coins stay untouched.
            CardData.GetCachedCardData(CardID.Welder).NumOfCardsOwned = 1;
            Wallet.Instance.AddCurrencyLocal(CurrencyID.Coins, 1000);
            window.Upgradebutton.onClick.Invoke();

            Assert.Equal(1, CardData.GetCachedCardData(CardID.Welder).Level);
            Assert.Equal(1099, Wallet.Instance.GetCurrency(CurrencyID.Coins));
        }

        [Fact]
        public void TheUpgradeHintGoesAfterAnotherHintWasHidden()
        {
            StartOnAlbum();
            // An OpenBriefcaseHintController on its own object stands beside the upgrade hint in
            // the scene.
            var briefcaseHint = new GameObject("BriefcaseHint");
            briefcaseHint.AddComponent<Animator>();
            briefcaseHint.AddComponent<OpenBriefcaseHintController>();
            CardUtils.UnlockAndAddCards(new List<CardAmount> { new CardAmount(CardID.Welder, 2) }, true);
            Wallet.Instance.AddCurrencyLocal(CurrencyID.Coins, 100);
            _albumCard.View.UpgradeButton.onClick.Invoke();
            Host.Frame();
            var window = OpenedWindow();
            // The briefcase hint is hidden before the click. The upgrade must still go through,
            // and the upgrade hint ends with "Created" false.
            briefcaseHint.SetActive(false);

            window.Upgradebutton.onClick.Invoke();

            Assert.Equal(2, CardData.GetCachedCardData(CardID.Welder).Level);
            Assert.False(window.Upgradebutton.GetComponentInChildren<Animator>().GetBool("Created"));
        }

        [Fact]
        public void ANewCardSeenLeavesTheOtherNewCardsToScrollTo()
        {
            StartOnAlbum();
            var punkCard = CardScene.BuildCard(_albumCard.transform.parent, "PunkCard");
            punkCard.LinkCard(CardID.Punk);
            CardData.GetCachedCardData(CardID.Punk).NewCard = true;
            CardData.GetCachedCardData(CardID.Welder).NewCard = true;
            var scrollerObject = new GameObject("NewCardsButton");
            scrollerObject.AddComponent<Button>();
            var scroller = scrollerObject.AddComponent<AlbumSelectedCardScroller>();
            // Both cards start as new, Punk first.
            scroller.SetNewCards(new List<CardController> { punkCard, _albumCard });

            // Only the cached flag is cleared, with no call on the scroller. The list is expected
            // to drop Welder by itself and keep Punk.
            CardData.GetCachedCardData(CardID.Welder).NewCard = false;

            Assert.Equal(new[] { punkCard }, scroller.NewCards);
        }
    }
}
