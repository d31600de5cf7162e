/*
 * In Awake, hands four manager references set in the inspector to the game singleton, then removes
 * the component, so registration runs once for each instance.
 */
using Assets.ExternalAssets.DorlaVia.View.Window;
using Assets.Scripts.Windows.Extensions;
using UnityEngine;
using Assets.ExternalAssets.DorlaVia.View.Screen;
using Assets.Scripts.Core;
using Assets.Scripts.Mobile;

namespace Assets.Scripts.Screens
{
    // Registers the screen, window and daily reward managers with the game, then removes itself.
    public class RegisterScreenAndWindowManagers : MonoBehaviour
    {
        public ScreenManager ScreenManager;
        public WindowManager WindowManager;
        public WindowExtensions WindowExtensions;
        public DailyRewardsManager DailyRewardsManager;

        private void Awake()
        {
            // Only these two managers move under the game object's transform; the window manager
            // and window extensions keep their place in the scene hierarchy.
            ScreenManager.transform.SetParent(Game.Instance.transform);
            DailyRewardsManager.transform.SetParent(Game.Instance.transform);

            Game.Instance.RegisterScreenManager(ScreenManager);
            Game.Instance.RegisterWindowManager(WindowManager);
            Game.Instance.RegisterWindowExtensions(WindowExtensions);
            Game.Instance.RegisterDailyRewardsManager(DailyRewardsManager);

            // Passing this destroys only the component, so the GameObject and the managers stay.
            Destroy(this);
        }
    }
}
