using Assets.ExternalAssets.DorlaVia.View.Window;
using Assets.Scripts.Core;
using Assets.Scripts.Core.Dough.View;
using Assets.Scripts.Data;
using Assets.Scripts.Playfab;
using GameTests.View;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Wallet = Assets.Scripts.Core.Dough.Currency;

namespace GameTests.Profile
{
    public class LevelUpTests
    {
        private static CurrencyDisplayWithLabel Reward(GameObject parent)
        {
            var reward = ChangeNameTests.Child(parent, "Reward").AddComponent<CurrencyDisplayWithLabel>();
            reward.TextField = reward.gameObject.AddComponent<Text>();
            reward.gameObject.SetActive(false);
            return reward;
        }

        [Fact]
        public void XPReachingTheNextLevelOfTheServersTablesOpensTheLevelUpWindowWithThatLevelsReward()
        {
            ViewHost.FreshEngine();
            ViewHost.CopyTitleData();
            var levelUp = ViewHost.Window(WindowID.PlayerLevelUpWindow, go =>
            {
                var window = go.AddComponent<PlayerLevelUpWindowController>();
                window.newLevel = go.AddComponent<Text>();
                window.Reward1 = Reward(go);
                window.Reward2 = Reward(go);
                window.Delay = 0.5f;
            });
            ProfileDisplay badge = null;
            Host.LoadScene("Managers", () =>
            {
                ViewHost.BuildManagers(levelUp);
                new GameObject("SoundModel").AddComponent<SoundModel>();
                new GameObject("Currency").AddComponent<Wallet>();
                new GameObject("PlayfabManager").AddComponent<PlayfabManager>();
                var go = new GameObject("Profile");
                go.SetActive(false);
                badge = go.AddComponent<ProfileDisplay>();
                badge.NameText = ChangeNameTests.Child(go, "Name").AddComponent<Text>();
                badge.LevelNumber = ChangeNameTests.Child(go, "Level").AddComponent<Text>();
                badge.LevelNumber.gameObject.AddComponent<RectTransform>();
                badge.ProgressFill = ChangeNameTests.Child(go, "Fill").AddComponent<Image>();
                badge.XPFly = Host.Prefab("XPFly", fly => fly.AddComponent<XPFlyAnimation>());
                go.SetActive(true);
            });
            Game.ScreenMgr.ChangeScreen("Menu");
            ViewHost.FramesUntil(() => Game.ScreenMgr.CurrentScreenID == "Menu" && !PlayfabManager.Instance.IsLoading);

            badge.AddXP(100, Vector3.zero);
            ViewHost.FramesUntil(() => Game.WindowMgr.GetTopWindow(null) != null);

            var window = (PlayerLevelUpWindowController)Game.WindowMgr.GetTopWindow(null).WindowController;
            Assert.Equal("2", window.newLevel.text);
            Assert.Equal(new[] { "Coins 200" }, System.Array.ConvertAll(window.reward, r => r.ID + " " + r.Value));
            Assert.Equal(-1, PlayfabManager.Instance.Player.FirstUnsubscribeLevel());
        }
    }
}
