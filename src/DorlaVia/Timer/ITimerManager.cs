/*
 * Contract for a manager of named timers, where each timer is a TimerInfoSO keyed by a string id.
 * Timers are created with a lifetime in seconds. While running, they can be lengthened, shortened,
 * given a new duration or forced to expire. They can be looked up by id or id prefix, as running,
 * expired or either. Changes are broadcast on a signal carrying a TimerRefreshEvent and the
 * affected timer, and per-id listeners can be added for expiry. The current time is available as a
 * DateTime and as ticks, and Save persists the state.
 */
using System;
using System.Collections.Generic;
using strange.extensions.signal.impl;

namespace DorlaVia.Timer
{
    public interface ITimerManager
    {
        Signal<TimerRefreshEvent, TimerInfoSO> OnRefreshSignal { get; }
        void AddExpiredTimerListener(string id, Action<TimerInfoSO> action);
        void RemoveExpiredTimerListener(string id, Action<TimerInfoSO> action);
        void ClearAllExpired();
        void ClearAllRunning();
        void Clear();
        TimerInfoSO CreateTimer(string id, float expiresInSeconds, string param = null);
        TimerInfoSO RemoveTimer(string id);
        bool IncreaseTimerIfRunning(string id, float increaseBySeconds);
        bool DecreaseTimerIfRunning(string id, float decreaseBySeconds);
        bool ChangeTimerDurationIfRunning(string id, float durationInSeconds);
        bool SetExpiredIfRunning(TimerInfoSO timerInfo);
        bool SetExpiredIfRunning(string id);
        void SetAllExpired();

        TimerInfoSO GetTimerInfo(string id);
        TimerInfoSO GetRunningTimerInfo(string id);
        TimerInfoSO GetExpiredTimerInfo(string id);
        void GetUnconsumedExpiredTimers(Action<TimerInfoSO> callbackAction);
        List<TimerInfoSO> GetRunningTimersWithPrefix(string prefix);
        List<TimerInfoSO> GetExpiredTimersWithPrefix(string prefix);
        List<TimerInfoSO> GetTimersWithPrefix(string prefix);

        double GetTimerExpirationDuration(TimerInfoSO timer);
        string GetTimerExpirationDurationFormat(TimerInfoSO timerInfoSO);
        string GetTimerExpirationDurationFormat(string timerID);
        bool IsTimerRunning(string id);
        bool IsTimerExpired(string id);
        bool IsTimerDefined(string id);
        bool RefreshTimerInfo(TimerInfoSO timerInfo);
        void RefreshAll();

        DateTime GetCurrentDateTime();
        long GetCurrentTicks();
        void Save();
    }

    /// <summary>
    /// Kind of change sent with the timer on OnRefreshSignal.
    /// </summary>
    public enum TimerRefreshEvent
    {
        GlobalRefresh,
        Added,
        Updated,
        Expired,
        Disposed
    }
}
