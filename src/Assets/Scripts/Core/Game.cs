/*
 * Each Register method overwrites a static property, so a later registration replaces the earlier
 * manager and a read before registration returns null. The properties are static, but registering
 * needs the singleton instance.
 */
using Assets.ExternalAssets.DorlaVia.View.Screen;
using Assets.ExternalAssets.DorlaVia.View.Window;
using Assets.Scripts.Mobile;

namespace Assets.Scripts.Core
{
    // Holds the managers that the scenes hand over at start, so every script reaches them through Game.
    public partial class Game : Singleton<Game>
    {
        public static ScreenManager ScreenMgr { get; private set; }
        public static WindowManager WindowMgr { get; private set; }
        public static DailyRewardsManager DailyRewardsMgr { get; private set; }

        public void RegisterScreenManager(ScreenManager screenManager)
        {
            ScreenMgr = screenManager;
        }

        public void RegisterWindowManager(WindowManager windowManager)
        {
            WindowMgr = windowManager;
        }

        public void RegisterDailyRewardsManager(DailyRewardsManager dailyRewardsManager)
        {
            DailyRewardsMgr = dailyRewardsManager;
        }
    }
}
