/*
 * Tests of player XP. The first test upgrades cards through the Album screen's upgrade window and
 * follows the XP from each upgrade up to a level-up and its paid reward. The second adds XP to a
 * profile badge directly and checks the progress bar after the badge is hidden and shown again.
 * Both tests copy title data into a fresh engine, load a Managers scene with a PlayfabManager and
 * wait for it to finish loading before acting. Windows are built from bare components inside
 * ViewHost.Window callbacks, and Reward and UpgradeWindow supply parts of the prefabs.
 */
using System.Collections.Generic;
using Assets.ExternalAssets.DorlaVia.View.Window;
using Assets.Scripts.Core;
using Assets.Scripts.Core.Dough.View;
using Assets.Scripts.Data.Cards;
using Assets.Scripts.Graphic.LeveledCards;
using Assets.Scripts.Objects.LeveledCards;
using Assets.Scripts.Objects.LeveledCards.Presets;
using Assets.Scripts.Playfab;
using Assets.Scripts.Windows;
using GameTests.Cards;
using GameTests.View;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Wallet = Assets.Scripts.Core.Dough.Currency;
using CurrencyID = Assets.Scripts.Core.Dough.CurrencyID;

namespace GameTests.Profile
{
    public class LevelUpTests
    {
        /// <summary>
        /// Builds a reward slot whose Text sits on the same object as the display. The slot starts
        /// inactive, so the level-up test can wait for Reward1 to become active as the sign that
        /// the reward was shown.
        /// </summary>
        private static CurrencyDisplayWithLabel Reward(GameObject parent)
        {
            var reward = ChangeNameTests.Child(parent, "Reward").AddComponent<CurrencyDisplayWithLabel>();
            reward.TextField = reward.gameObject.AddComponent<Text>();
            reward.gameObject.SetActive(false);
            return reward;
        }

        // The upgrade window's prefab with the profile badge it is shown with.
        private static void UpgradeWindow(GameObject go)
        {
            var window = go.AddComponent<UpgradeCardController>();
            window.CardController = CardScene.BuildCard(go.transform, "Card");
            window.Upgradebutton = CardScene.Child<Button>(go, "Upgrade");
            var badge = ChangeNameTests.Child(go, "Profile").AddComponent<ProfileDisplay>();
            badge.NameText = ChangeNameTests.Child(badge.gameObject, "Name").AddComponent<Text>();
            badge.LevelNumber = ChangeNameTests.Child(badge.gameObject, "Level").AddComponent<Text>();
            badge.LevelNumber.gameObject.AddComponent<RectTransform>();
            badge.ProgressFill = ChangeNameTests.Child(badge.gameObject, "Fill").AddComponent<Image>();
            // XPFly is a prefab that holds only an XPFlyAnimation. The second test's badge has no
            // XPFly, which is the case without the fly effect.
            badge.XPFly = Host.Prefab("XPFly", fly => fly.AddComponent<XPFlyAnimation>());
            window.ProfileDisplay = badge;
        }

        [Fact]
        public void CardUpgradesFromTheAlbumGiveTheServersXPAndPassingALevelOpensTheLevelUpWindowWhoseRewardIsPaid()
        {
            CardScene.FreshEngine();
            ViewHost.CopyTitleData();
            var levelUp = ViewHost.Window(WindowID.PlayerLevelUpWindow, go =>
            {
                var window = go.AddComponent<PlayerLevelUpWindowController>();
                window.newLevel = go.AddComponent<Text>();
                window.Reward1 = Reward(go);
                window.Reward2 = Reward(go);
                // The level-up window has a half-second delay. The test waits frames until Reward1
                // is active instead of counting time.
                window.Delay = 0.5f;
            });
            CardController albumCard = null;
            Host.LoadScene("Managers", () =>
            {
                // Both the upgrade window and the level-up window are registered, so the level-up
                // window can open on top of the upgrade window.
                ViewHost.BuildManagers(ViewHost.Window(WindowID.UpgradeWindow, UpgradeWindow), levelUp);
                CardScene.BuildPresets(CardScene.Squad);
                new GameObject("Currency").AddComponent<Wallet>();
                new GameObject("PlayfabManager").AddComponent<PlayfabManager>();
                albumCard = CardScene.BuildCard(new GameObject("Album").transform, "AlbumCard");
            });
            Game.ScreenMgr.ChangeScreen("Album");
            ViewHost.FramesUntil(() => Game.ScreenMgr.CurrentScreenID == "Album" && !PlayfabManager.Instance.IsLoading);
            // Forty copies each of Welder and Biker and 20000 coins cover the five upgrades that
            // follow.
            CardUtils.UnlockAndAddCards(new List<CardAmount> { new CardAmount(CardID.Welder, 40), new CardAmount(CardID.Biker, 40) }, true);
            Wallet.Instance.AddCurrencyLocal(CurrencyID.Coins, 20000);

            albumCard.LinkCard(CardID.Welder);
            albumCard.View.UpgradeButton.onClick.Invoke();
            // One frame lets the window opened by the album card's button become the top window.
            Host.Frame();
            var upgrade = (UpgradeCardController)Game.WindowMgr.GetTopWindow(null).WindowController;
            upgrade.Upgradebutton.onClick.Invoke();
            // The player starts with no XP. After this single Welder upgrade, XP equals what
            // CardUpgradeConstants gives for a common card at level 2.
            Assert.Equal(CardUpgradeConstants.GetXPFromUpgrade(PlayerRarityTag.Common, 2), PlayfabManager.Instance.Player.XP);
            upgrade.CloseWindow();
            // Closes the upgrade window and waits until no window is open before linking the
            // second card.
            ViewHost.FramesUntil(() => Game.WindowMgr.GetTopWindow(null) == null);

            albumCard.LinkCard(CardID.Biker);
            albumCard.View.UpgradeButton.onClick.Invoke();
            Host.Frame();
            // Four upgrades take Biker to level 5, so it started at level 1. Together with the
            // Welder upgrade they bring XP to 105, which passes the threshold of level 2.
            for (int i = 0; i < 4; i++)
                upgrade.Upgradebutton.onClick.Invoke();
            Assert.Equal(5, Card.GetCachedCard(CardID.Biker).Data.Level);
            Assert.Equal(105, PlayfabManager.Instance.Player.XP);
            Assert.Equal(2, PlayfabManager.Instance.Player.Level);
            // Coins are read after the upgrades have spent theirs, so the reward check compares
            // against this balance.
            long coins = Wallet.Instance.GetCurrency(CurrencyID.Coins);
            ViewHost.FramesUntil(() => Game.WindowMgr.GetTopWindow(null).WindowController is PlayerLevelUpWindowController);

            var window = (PlayerLevelUpWindowController)Game.WindowMgr.GetTopWindow(null).WindowController;
            Assert.Equal("2", window.newLevel.text);
            // The level-2 reward is a single entry of 200 coins. It has been credited by the time
            // Reward1 shows.
            Assert.Equal(new[] { "Coins 200" }, System.Array.ConvertAll(window.reward, r => r.ID + " " + r.Value));
            ViewHost.FramesUntil(() => window.Reward1.gameObject.activeSelf);
            Assert.Equal(coins + 200, Wallet.Instance.GetCurrency(CurrencyID.Coins));
            Assert.Equal(-1, PlayfabManager.Instance.Player.FirstUnsubscribeLevel());
        }

        [Fact]
        public void XPGivenWithoutTheFlyEffectIsCreditedAndTheBadgeHiddenMidAnimationShowsItWhenShownAgain()
        {
            ViewHost.FreshEngine();
            ViewHost.CopyTitleData();
            ProfileDisplay badge = null;
            Host.LoadScene("Managers", () =>
            {
                ViewHost.BuildManagers();
                new GameObject("PlayfabManager").AddComponent<PlayfabManager>();
                badge = new GameObject("Profile").AddComponent<ProfileDisplay>();
                badge.LevelNumber = ChangeNameTests.Child(badge.gameObject, "Level").AddComponent<Text>();
                badge.ProgressFill = ChangeNameTests.Child(badge.gameObject, "Fill").AddComponent<Image>();
            });
            Game.ScreenMgr.ChangeScreen("Menu");
            ViewHost.FramesUntil(() => Game.ScreenMgr.CurrentScreenID == "Menu" && !PlayfabManager.Instance.IsLoading);
            int xp = PlayfabManager.Instance.Player.XP;

            // This badge has no XPFly prefab, yet AddXP still credits the 50 XP to the player at
            // once.
            badge.AddXP(50, Vector3.zero);
            Assert.Equal(xp + 50, PlayfabManager.Instance.Player.XP);
            // Ten frames into the badge's animation, the badge is turned off and on again. On
            // reactivation its fill must match the player's current progress in the level.
            Host.Frames(10);
            badge.gameObject.SetActive(false);
            badge.gameObject.SetActive(true);
            Assert.Equal(PlayfabManager.Instance.Player.GetProgressInLevel(), badge.ProgressFill.fillAmount);
        }
    }
}
