// Stand-in for the Simple Android Notifications plugin: the two settings of a notification that the game names.
namespace Assets.SimpleAndroidNotifications
{
    public enum NotificationIcon
    {
        Dollar
    }

    public enum NotificationExecuteMode
    {
        Exact
    }
}
