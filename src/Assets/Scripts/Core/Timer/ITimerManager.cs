/*
 * Declares a manager of named timers, each kept as a TimerInfoSO and found by string ID, that can
 * be created, removed, lengthened, shortened, forced to expire and queried as running or expired.
 * Changes are broadcast through OnRefreshSignal with a TimerRefreshEvent and the timer involved,
 * and expiry listeners can also be attached per ID. Prefix queries return lists, remaining
 * durations come as numbers or formatted strings, and the current time is available as a DateTime
 * or as ticks.
 */
using System.Collections.Generic;
using System;
using strange.extensions.signal.impl;

namespace Assets.Scripts.Core.Timer
{
    /// <summary>
    /// Event that can occur on a timer.
    /// </summary>
    public enum TimerRefreshEvent : int
    {
        /// <summary>
        /// Implicitly numbered, from GlobalRefresh (0) through Disposed (4).
        /// </summary>
        GlobalRefresh,
        Added,
        Updated,
        Expired,
        Disposed
    }

    public interface ITimerManager
    {
        Signal<TimerRefreshEvent, TimerInfoSO> OnRefreshSignal { get; }

        #region Cleaning methods
        /// <summary>
        /// Expiry listeners are registered and removed per timer ID.
        /// </summary>
        void AddExpiredTimerListener(string id, Action<TimerInfoSO> action);
        void RemoveExpiredTimerListener(string id, Action<TimerInfoSO> action);
        void ClearAllExpired();
        void ClearAllRunning();
        void Clear();
        #endregion

        #region Create/Remove methods
        /// <summary>
        /// Expiry is given as a float count of seconds, with an optional string param.
        /// </summary>
        TimerInfoSO CreateTimer(string id, float expiresInSeconds, string param = null);
        TimerInfoSO RemoveTimer(string id);
        #endregion

        #region Timer modifiers
        bool IncreaseTimerIfRunning(string id, float increaseBySeconds);
        bool DecreaseTimerIfRunning(string id, float decreaseBySeconds);
        bool ChangeTimerDurationIfRunning(string id, float durationInSeconds);
        #endregion

        #region Set Timer Expired methods
        /// <summary>
        /// Overloads take either the TimerInfoSO itself or its ID.
        /// </summary>
        bool SetExpiredIfRunning(TimerInfoSO timerInfo);
        bool SetExpiredIfRunning(string id);
        void SetAllExpired();
        #endregion

        #region Get methods
        TimerInfoSO GetTimerInfo(string id);
        TimerInfoSO GetRunningTimerInfo(string id);
        TimerInfoSO GetExpiredTimerInfo(string id);
        /// <summary>
        /// Matching timers go to the callback, one TimerInfoSO per call, instead of being returned
        /// as a list.
        /// </summary>
        void GetUnconsumedExpiredTimers(Action<TimerInfoSO> callbackAction);

        List<TimerInfoSO> GetRunningTimersWithPrefix(string prefix);
        List<TimerInfoSO> GetExpiredTimersWithPrefix(string prefix);
        List<TimerInfoSO> GetTimersWithPrefix(string prefix);
        #endregion

        #region Expiration duration methods
        /// <summary>
        /// The duration comes back as a double, while durations passed in are floats.
        /// </summary>
        double GetTimerExpirationDuration(TimerInfoSO timer);
        string GetTimerExpirationDurationFormat(TimerInfoSO timerInfoSO);
        string GetTimerExpirationDurationFormat(string timerID);
        #endregion

        #region Is methods
        bool IsTimerRunning(string id);
        bool IsTimerExpired(string id);
        bool IsTimerDefined(string id);
        #endregion

        #region Refresh methods
        bool RefreshTimerInfo(TimerInfoSO timerInfo);
        void RefreshAll();
        #endregion

        #region Date methods
        /// <summary>
        /// The current time is offered both as a DateTime and as a long tick count, the same type
        /// as DateTime.Ticks.
        /// </summary>
        DateTime GetCurrentDateTime();
        long GetCurrentTicks();
        #endregion

        void Save();
    }
}
