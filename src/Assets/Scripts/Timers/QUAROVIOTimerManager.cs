/*
 * Extends the shared timer manager with three timer components and static accessors that reach
 * them through the singleton Instance. Each accessor returns null when no instance exists, and its
 * cast throws InvalidCastException if Instance holds another TimerManager type.
 */
using Assets.Scripts.Core;
using Assets.Scripts.Core.Timer;
using Assets.Scripts.Objects.LuckyWheel;

namespace Assets.Scripts.Timers
{
    public class QUAROVIOTimerManager : TimerManager
    {
        public StadiumDailyRewardTimer StadiumDailyRewardTimer;
        public LuckyWheelTimer LuckyWheelTimer;
        public ServerSpecialOfferTimers ServerSpecialOfferTimers;
        public static StadiumDailyRewardTimer StadiumDailyRewardTimerRef => Instance != null ? ((QUAROVIOTimerManager)Instance).StadiumDailyRewardTimer : null;
        public static LuckyWheelTimer LuckyWheelTimerRef => Instance != null ? ((QUAROVIOTimerManager)Instance).LuckyWheelTimer : null;
        public static ServerSpecialOfferTimers ServerSpecialOfferTimersRef => Instance != null ? ((QUAROVIOTimerManager)Instance).ServerSpecialOfferTimers : null;
    }
}
