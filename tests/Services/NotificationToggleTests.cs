/*
 * Loads a Settings scene holding a daily reward notification toggle on a button and checks that
 * each press flips both the saved setting and the ToggleImage sprite. The setting is read back
 * through a new JSDataStorage instance, so the assertion sees what was stored rather than the
 * toggle's own object.
 */
using Assets.Scripts.Core.Graphic;
using Assets.Scripts.Core.Saving;
using Assets.Scripts.Data;
using Assets.Scripts.Mobile;
using GameTests.View;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace GameTests.Services
{
    public class NotificationToggleTests
    {
        public NotificationToggleTests()
        {
            ViewHost.FreshEngine();
        }

        [Fact]
        public void PressingTheDailyRewardToggleFlipsTheSavedSettingAndItsImage()
        {
            // The two sprites come from separate textures, so Assert.Same can tell the on and off
            // states apart.
            Sprite on = Sprite.Create(new Texture2D(4, 4), new Rect(0, 0, 4, 4), Vector2.zero);
            Sprite off = Sprite.Create(new Texture2D(4, 4), new Rect(0, 0, 4, 4), Vector2.zero);
            ToggleImage image = null;
            Button button = null;
            Host.LoadScene("Settings", () =>
            {
                var go = new GameObject("DailyRewardNotifications");
                button = go.AddComponent<Button>();
                image = go.AddComponent<ToggleImage>();
                image.Image = go.AddComponent<Image>();
                image.OnSprite = on;
                image.OffSprite = off;
                go.AddComponent<DailyRewardNotificationToggle>().ToglImage = image;
            });
            // Before any press the on sprite shows, so the setting starts out enabled.
            Assert.Same(on, image.Image.sprite);

            // No listener is added here; the press reaches the toggle through the Button sharing
            // its GameObject.
            button.onClick.Invoke();
            Assert.Same(off, image.Image.sprite);
            Assert.False(new JSDataStorage<ApplicationSO>("appdt", "aplikacia").Data.DailyRewNotifEnabled);

            button.onClick.Invoke();
            Assert.Same(on, image.Image.sprite);
            Assert.True(new JSDataStorage<ApplicationSO>("appdt", "aplikacia").Data.DailyRewNotifEnabled);
        }
    }
}
