using Assets.Scripts.Data;
using Assets.Scripts.Playfab;
using Assets.Scripts.Windows;
using GameTests.View;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace GameTests.Rewards
{
    public class UpdateRewardTests
    {
        [Fact]
        public void TheUpdateButtonAsksTheServerForTheUpdateReward()
        {
            ViewHost.FreshEngine();
            new GameObject("SoundModel").AddComponent<SoundModel>();
            var manager = new GameObject("PlayfabManager").AddComponent<PlayfabManager>();
            ViewHost.FramesUntil(() => !manager.IsLoading);

            // The update prompt as its prefab holds it, shown.
            var go = new GameObject("UpdateVersionWindow");
            go.SetActive(false);
            var window = go.AddComponent<UpdateVersionWindowController>();
            window.UpdateAppButton = go.AddComponent<Button>();
            go.SetActive(true);

            window.UpdateAppButton.onClick.Invoke();
            ViewHost.FramesUntil(() => Host.Errors.Count > 0);

            // The reward is the server's cloud script, which the backend stand-in does not hold: its answer names the call.
            Assert.Contains(Host.Errors, e => e.Contains("No function named RequestAppUpdateReward"));
        }
    }
}
