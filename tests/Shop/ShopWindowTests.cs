/*
 * Tests two shop window controllers. NewShopWindowController is opened through ShowShop at the
 * coins tab. It must slide its content until the coins section meets the scroller, highlight the
 * coins tab, and hide the offers tab and section when there are no card offers. When the content
 * is dragged to another section, the highlight must follow. The three-tab ShopWindowController is
 * opened with a tab as context and must show only that section, then switch section and highlight
 * when another tab is pressed.
 */
using Assets.ExternalAssets.DorlaVia.View.Window;
using Assets.Scripts.Core;
using Assets.Scripts.Data.Offers;
using Assets.Scripts.Graphic.Buttons;
using Assets.Scripts.Timers;
using Assets.Scripts.Windows;
using GameTests.Timers;
using GameTests.View;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace GameTests.Shop
{
    public class ShopWindowTests
    {
        public ShopWindowTests()
        {
            ViewHost.FreshEngine();
        }

        /// <summary>
        /// Makes a child RectTransform 100 wide with the given height, placed through
        /// anchoredPosition at the given y in its parent.
        /// </summary>
        private static RectTransform Rect(string name, Transform parent, float y, float height)
        {
            var rect = (RectTransform)new GameObject(name, typeof(RectTransform)).transform;
            rect.SetParent(parent, false);
            rect.sizeDelta = new Vector2(100f, height);
            rect.anchoredPosition = new Vector2(0f, y);
            return rect;
        }

        /// <summary>
        /// Builds a tab of type T on its own GameObject, with a Button on the same object and a
        /// Highlight child that the tests read to see which tab is selected.
        /// </summary>
        private static T Tab<T>(string name, Transform parent) where T : CustomButtonEnabler
        {
            var go = new GameObject(name);
            go.transform.SetParent(parent, false);
            var tab = go.AddComponent<T>();
            tab.Button = go.AddComponent<Button>();
            tab.Highlight = new GameObject(name + "Highlight");
            tab.Highlight.transform.SetParent(go.transform, false);
            return tab;
        }

        // The shop prefab: a 200 high scroller over a 1000 high content panel whose sections lie 200 apart,
        // with the page detector at the scroller's origin.
        private static void BuildShop(GameObject go)
        {
            var shop = go.AddComponent<NewShopWindowController>();
            var scrollerRect = Rect("Scroller", go.transform, 0f, 200f);
            shop.Scroller = scrollerRect.gameObject.AddComponent<ScrollRect>();
            shop.ContentPanel = Rect("Content", scrollerRect, 0f, 1000f);
            shop.Scroller.content = shop.ContentPanel;
            shop.PageChangeDetector = Rect("PageDetector", scrollerRect, 0f, 1f);
            shop.ShieldPageDetector = Rect("ShieldDetector", scrollerRect, 0f, 1f);
            // Sections run downward from chests at 400 to shields at -400, 200 apart, so moving
            // the content panel by 200 brings the next section to the scroller's origin.
            shop.ChestsRootObject = Rect("Chests", shop.ContentPanel, 400f, 200f);
            shop.OffersRootObject = Rect("Offers", shop.ContentPanel, 200f, 200f);
            shop.DiamondsRootObject = Rect("Diamonds", shop.ContentPanel, 0f, 200f);
            shop.CoinsRootObject = Rect("Coins", shop.ContentPanel, -200f, 200f);
            shop.ShieldsRootObject = Rect("Shields", shop.ContentPanel, -400f, 200f);
            shop.ChestTabButton = Tab<CustomButtonEnabler>("ChestTab", go.transform);
            shop.OfferTabButton = Tab<CustomButtonEnabler>("OfferTab", go.transform);
            shop.DiamondTabButton = Tab<CustomButtonEnabler>("DiamondTab", go.transform);
            shop.CoinTabButton = Tab<CustomButtonEnabler>("CoinTab", go.transform);
            shop.ShieldTabButton = Tab<CustomButtonEnabler>("ShieldTab", go.transform);
        }

        // The managers' scene with the offer manager.
        private static void BuildScene(WindowPrefabLink shop)
        {
            ViewHost.BuildManagers(shop);
            var offers = new GameObject("OfferManager");
            offers.SetActive(false);
            offers.AddComponent<OfferManager>().SpecialOfferTimer = TimerScene.AddTimer<SpecialOfferTimer>("SpecialOfferTimer", "SpecialOffer");
            offers.SetActive(true);
        }

        [Fact]
        public void ShopOpensAtItsTabAndManualScrollingMovesTheHighlight()
        {
            var link = ViewHost.Window(WindowID.ShopWindow, BuildShop);
            Host.LoadScene("Managers", () => BuildScene(link));
            Game.ScreenMgr.ChangeScreen("Menu");
            ViewHost.FramesUntil(() => Game.ScreenMgr.CurrentScreenID == "Menu");

            Game.WindowExt.ShowShop(NewShopWindowController.Tab.Coins);
            var shop = (NewShopWindowController)Game.WindowMgr.GetTopWindow(null).WindowController;

            Assert.True(shop.CoinTabButton.Highlight.activeSelf);
            Assert.False(shop.ChestTabButton.Highlight.activeSelf);
            Assert.False(shop.DiamondTabButton.Highlight.activeSelf);
            // No card offers: the offers tab and section are hidden and the shop is not handed to the offer manager.
            Assert.False(shop.OfferTabButton.gameObject.activeSelf);
            Assert.False(shop.OffersRootObject.gameObject.activeSelf);
            Assert.Null(OfferManager.Instance.Shop);

            // The panel slides until the coins section lines up with the scroller.
            for (int i = 0; i < 400; i++)
                Host.Frame(0.02f);
            // 400 frames of 0.02 seconds give 8 seconds of sliding. The coins section sits at y
            // -200, so it lines up with the scroller's origin once the panel reaches y 200, since
            // -200 + 200 = 0; this is checked to whole units.
            Assert.Equal(200f, shop.ContentPanel.anchoredPosition.y, 0);

            // The player drags the diamonds section to the detector.
            shop.ContentPanel.anchoredPosition = new Vector2(0f, 0f);
            // With anchoredPosition.y at 0, the diamonds section, placed at y 0, sits at the
            // detector's origin. One 0.02 second frame then lets the shop react before the
            // highlights are checked.
            Host.Frame(0.02f);

            Assert.True(shop.DiamondTabButton.Highlight.activeSelf);
            Assert.False(shop.CoinTabButton.Highlight.activeSelf);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void TheThreeTabShopOpensAtItsTabAndATabButtonShowsItsSection()
        {
            var link = ViewHost.Window(WindowID.ShopWindow, go =>
            {
                var shop = go.AddComponent<ShopWindowController>();
                shop.DiamondTabButton = Tab<ShopTabButton>("DiamondTab", go.transform);
                shop.CoinTabButton = Tab<ShopTabButton>("CoinTab", go.transform);
                shop.ShieldTabButton = Tab<ShopTabButton>("ShieldTab", go.transform);
                // All three sections share one position, so only their active states tell them
                // apart.
                shop.DiamondsRootObject = Rect("Diamonds", go.transform, 0f, 200f).gameObject;
                shop.CoinsRootObject = Rect("Coins", go.transform, 0f, 200f).gameObject;
                shop.ShieldsRootObject = Rect("Shields", go.transform, 0f, 200f).gameObject;
            });
            Host.LoadScene("Managers", () => ViewHost.BuildManagers(link));
            Game.ScreenMgr.ChangeScreen("Menu");
            ViewHost.FramesUntil(() => Game.ScreenMgr.CurrentScreenID == "Menu");

            // This shop takes its opening tab as the OpenWindow context. The asserts follow
            // without a frame, so the tab must be applied while the window opens.
            var window = (ShopWindowController)Game.WindowMgr.OpenWindow(WindowID.ShopWindow, null, ShopWindowController.Tab.Coins).WindowController;
            Assert.True(window.CoinsRootObject.activeSelf);
            Assert.True(window.CoinTabButton.Highlight.activeSelf);
            Assert.False(window.DiamondsRootObject.activeSelf);
            Assert.False(window.ShieldsRootObject.activeSelf);

            // Pressing a tab's Button switches both its section and its highlight and turns off
            // those of the coins tab.
            window.ShieldTabButton.Button.onClick.Invoke();

            Assert.True(window.ShieldsRootObject.activeSelf);
            Assert.True(window.ShieldTabButton.Highlight.activeSelf);
            Assert.False(window.CoinsRootObject.activeSelf);
            Assert.False(window.CoinTabButton.Highlight.activeSelf);
            Assert.Empty(Host.Errors);
        }
    }
}
