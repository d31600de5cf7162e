using Assets.Scripts.Data.GlobalData;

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
