/*
 * Binds a notification toggle to the persisted daily-reward notification flag, saving application
 * data on every change.
 */
using static Assets.Scripts.Data.GlobalData;
using Assets.Scripts.Data;

namespace Assets.Scripts.Mobile
{
    public class DailyRewardNotificationToggle : NotificationToggle
    {
        protected override bool GetToggleState()
        {
            return GlobalData.ApplicationData.DailyRewNotifEnabled;
        }

        protected override void SetToggleState(bool state)
        {
            GlobalData.ApplicationData.DailyRewNotifEnabled = state;
            GlobalData.ApplicationDS.Save();
        }
    }
}
