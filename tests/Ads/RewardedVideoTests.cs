/*
 * Checks how rewarded-video ads behave when no video ever loads. In the Main scene it builds a
 * high-floor AdMob provider and a standard one, and lists both first in a PriorityAdsManager. It
 * runs one frame, then loads Menu with a video button whose enabler makes it uninteractible while
 * no video is available. After ninety frames and a click, it expects four things: the button is
 * still uninteractible, the high-floor provider compares equal to null, the standard provider is
 * enabled, and no error was recorded.
 */
using Assets.Scripts.Mobile;
using DorlaVia.Adverts;
using DorlaVia.Adverts.AdMob;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using GameTests.View;

namespace GameTests.Ads
{
    public class RewardedVideoTests
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so every test starts from a fresh engine.
        /// </summary>
        public RewardedVideoTests()
        {
            ViewHost.FreshEngine();
        }

        /// <summary>
        /// The video component and its AdMobAdverts share one GameObject, and enabled is set only
        /// on the video component, so the standard provider starts switched off.
        /// </summary>
        private static AdMobRewardedVideoAds Provider(string name, bool enabled, out AdMobAdverts adverts)
        {
            var go = new GameObject(name);
            var video = go.AddComponent<AdMobRewardedVideoAds>();
            video.AutoPreloadDelay = 1;
            video.enabled = enabled;
            adverts = go.AddComponent<AdMobAdverts>();
            return video;
        }

        [Fact]
        public void WithNoVideoLoadedTheButtonStaysDisabledAndTheHighFloorVideoFallsBackToTheStandardOne()
        {
            AdMobRewardedVideoAds highFloor = null;
            AdMobRewardedVideoAds standard = null;
            Button button = null;
            Host.LoadScene("Main", () =>
            {
                AdMobAdverts highFloorAdverts, standardAdverts;
                highFloor = Provider("AdMobHighFloor", true, out highFloorAdverts);
                standard = Provider("AdMob", false, out standardAdverts);
                var manager = new GameObject("Ads").AddComponent<PriorityAdsManager>();
                manager.FirstPriority = new AAdverts[] { highFloorAdverts, standardAdverts };
                manager.MiddleRoundRobin = new AAdverts[0];
                manager.BackFill = new AAdverts[0];
                manager.AdmobHFloorAdverts = highFloorAdverts;
                manager.AdmobAdverts = standardAdverts;
            });
            // The ad providers start with the game, before any screen shows a video button.
            Host.Frame();
            Host.LoadScene("Menu", () =>
            {
                var buttonObject = new GameObject("WatchVideo");
                button = buttonObject.AddComponent<Button>();
                buttonObject.AddComponent<VideoButtonEnabler>().WhenUnavailable = VideoButtonEnabler.Behaviour.Uninteractible;
            });

            // The button must already be uninteractible right after Menu loads, before any frame
            // has run.
            Assert.False(button.interactable);

            // The frames come before the click, so the assertions see what the providers did over
            // that time and what the click changed.
            Host.Frames(90);
            button.onClick.Invoke();

            Assert.False(button.interactable);
            Assert.True(highFloor == null);
            Assert.True(standard.enabled);
            Assert.Empty(Host.Errors);
        }
    }
}
