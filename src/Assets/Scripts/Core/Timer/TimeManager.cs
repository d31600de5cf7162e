/*
 * Keeps named countdown timers that survive restarts. Each running timer stores the UTC tick at
 * which it expires, and every frame RefreshAll moves due timers to the expired list, saves,
 * dispatches Expired on OnRefreshSignal and runs the actions registered for that id. RefreshAll
 * only looks at the head of the running list, relying on the ordering kept by SortRunningTimers
 * and SortTimerOnDurationChange. Each change is saved before its Added, Updated, Expired or
 * Disposed event is dispatched, so listeners see the stored state.
 */
using System;
using System.Collections.Generic;
using Assets.External_Assets.Utils;
using Assets.Scripts.Core.Saving;
using strange.extensions.signal.impl;
using UnityEngine;

namespace Assets.Scripts.Core.Timer
{
    public class TimeManager : MonoBehaviour, ITimerManager
    {
        /// <summary>
        /// Save name and key passed to the storage.
        /// </summary>
        private const string SaveID = "_timers";
        private const string SaveKey = "casovac";

        private JSDataStorage<TimeManagerSO> _storage;
        /// <summary>
        /// Per timer id, the actions to run when that timer expires; entries stay after their timer
        /// is removed.
        /// </summary>
        private readonly Dictionary<string, ExpiredCallback> _expiredCallbacks = new Dictionary<string, ExpiredCallback>();

        private Signal<TimerRefreshEvent, TimerInfoSO> _onRefreshSignal;
        /// <summary>
        /// Created on first access, so listeners can subscribe before Awake.
        /// </summary>
        public Signal<TimerRefreshEvent, TimerInfoSO> OnRefreshSignal { get { if (_onRefreshSignal == null) { _onRefreshSignal = new Signal<TimerRefreshEvent, TimerInfoSO>(); } return _onRefreshSignal; } }

        /// <summary>
        /// Loads on first use, so calls that arrive before Awake still find the saved timers.
        /// </summary>
        private TimeManagerSO Data
        {
            get
            {
                if (_storage == null)
                {
                    Load();
                }

                return _storage.Data;
            }
        }

        private void Awake()
        {
            if (_storage == null)
            {
                Load();
            }
        }

        /// <summary>
        /// The running list is sorted before RefreshAll, which checks only its head; timers that
        /// ran out while the game was closed expire right here.
        /// </summary>
        private void Load()
        {
            _storage = new JSDataStorage<TimeManagerSO>(SaveID, SaveKey);
            _storage.Data.SortRunningTimers();
            RefreshAll();
        }

        /// <summary>
        /// Polled each frame, so a timer expires on the first frame at or after its expiry tick.
        /// </summary>
        private void Update()
        {
            RefreshAll();
        }

        #region Cleaning methods
        /// <summary>
        /// Actions are kept by id, not by timer object, so they also fire for a later timer created
        /// under the same id.
        /// </summary>
        public void AddExpiredTimerListener(string id, Action<TimerInfoSO> action)
        {
            ExpiredCallback callback;
            if (!_expiredCallbacks.TryGetValue(id, out callback))
            {
                callback = new ExpiredCallback();
                _expiredCallbacks[id] = callback;
            }

            callback.AddAction(action);
        }

        public void RemoveExpiredTimerListener(string id, Action<TimerInfoSO> action)
        {
            ExpiredCallback callback;
            if (_expiredCallbacks.TryGetValue(id, out callback))
            {
                callback.RemoveAction(action);
            }
        }

        /// <summary>
        /// The list is copied and cleared before dispatch, so listeners see the emptied data and
        /// may create timers without disturbing the loop.
        /// </summary>
        public void ClearAllExpired()
        {
            var timers = new List<TimerInfoSO>(Data.ExpiredTimers);
            Data.ExpiredTimers.Clear();
            DisposeAll(timers);
        }

        public void ClearAllRunning()
        {
            var timers = new List<TimerInfoSO>(Data.RunningTimers);
            Data.RunningTimers.Clear();
            DisposeAll(timers);
        }

        public void Clear()
        {
            ClearAllRunning();
            ClearAllExpired();
        }

        /// <summary>
        /// Saves once for the whole batch, then reports each timer as Disposed.
        /// </summary>
        private void DisposeAll(List<TimerInfoSO> timers)
        {
            Save();
            for (int i = 0; i < timers.Count; i++)
            {
                OnRefreshSignal.Dispatch(TimerRefreshEvent.Disposed, timers[i]);
            }
        }
        #endregion

        #region Create/Remove methods
        /// <summary>
        /// Replaces any timer with this id: an expired one is removed and reported Disposed, and an
        /// existing running one leads to Updated instead of Added. The expiry is now plus the
        /// seconds in ticks, e.g. 90 s adds 900,000,000 ticks.
        /// </summary>
        public TimerInfoSO CreateTimer(string id, float expiresInSeconds, string param = null)
        {
            TimerInfoSO expired = Data.RemoveExpiredTimer(id);
            bool wasRunning = Data.GetRunningTimerInfo(id) != null;

            // The multiplication runs in double, so the tick count is not rounded to float
            // precision before the cast.
            long expiresAtTicks = GetCurrentTicks() + (long)((double)expiresInSeconds * TimeSpan.TicksPerSecond);
            TimerInfoSO timerInfo = Data.AddRunningTimer(id, expiresInSeconds, expiresAtTicks, param);
            Save();

            if (expired != null)
            {
                OnRefreshSignal.Dispatch(TimerRefreshEvent.Disposed, expired);
            }
            OnRefreshSignal.Dispatch(wasRunning ? TimerRefreshEvent.Updated : TimerRefreshEvent.Added, timerInfo);
            // A timer created with zero or negative seconds expires inside this call instead of on
            // the next frame.
            RefreshTimerInfo(timerInfo);
            return timerInfo;
        }

        public TimerInfoSO RemoveTimer(string id)
        {
            // Looks in the running list first, then the expired one; when neither holds the id it
            // returns null and neither saves nor dispatches.
            TimerInfoSO timerInfo = Data.RemoveRunningTimer(id) ?? Data.RemoveExpiredTimer(id);
            if (timerInfo != null)
            {
                Save();
                OnRefreshSignal.Dispatch(TimerRefreshEvent.Disposed, timerInfo);
            }

            return timerInfo;
        }
        #endregion

        #region Timer modifiers
        /// <summary>
        /// Shifts the expiry and the recorded duration by the same seconds; a negative value
        /// shortens both. The list is resorted so RefreshAll still meets the earliest timer first,
        /// and RefreshTimerInfo expires it at once if the new expiry has passed. Example: 60 s left
        /// and -100 s expires it in this call.
        /// </summary>
        public bool IncreaseTimerIfRunning(string id, float increaseBySeconds)
        {
            TimerInfoSO timerInfo = Data.GetRunningTimerInfo(id);
            if (timerInfo == null)
            {
                return false;
            }

            timerInfo.ExpireTicks += (long)((double)increaseBySeconds * TimeSpan.TicksPerSecond);
            timerInfo.Duration += increaseBySeconds;
            Data.SortTimerOnDurationChange(timerInfo);
            Save();

            OnRefreshSignal.Dispatch(TimerRefreshEvent.Updated, timerInfo);
            RefreshTimerInfo(timerInfo);
            return true;
        }

        public bool DecreaseTimerIfRunning(string id, float decreaseBySeconds)
        {
            return IncreaseTimerIfRunning(id, -decreaseBySeconds);
        }

        /// <summary>
        /// Sets the total duration, not the time left: a 300 s timer changed to 200 s loses 100 s
        /// of its remaining time, however much has elapsed.
        /// </summary>
        public bool ChangeTimerDurationIfRunning(string id, float durationInSeconds)
        {
            TimerInfoSO timerInfo = Data.GetRunningTimerInfo(id);
            if (timerInfo == null)
            {
                return false;
            }

            return IncreaseTimerIfRunning(id, durationInSeconds - timerInfo.Duration);
        }
        #endregion

        #region Set Timer Expired methods
        /// <summary>
        /// Only a timer found in the running list is expired; its expiry is set to now so the
        /// time-left query gives 0.
        /// </summary>
        public bool SetExpiredIfRunning(TimerInfoSO timerInfo)
        {
            if (timerInfo == null || !Data.RemoveRunningTimer(timerInfo))
            {
                return false;
            }

            timerInfo.ExpireTicks = GetCurrentTicks();
            Expire(timerInfo);
            return true;
        }

        public bool SetExpiredIfRunning(string id)
        {
            return SetExpiredIfRunning(Data.GetRunningTimerInfo(id));
        }

        public void SetAllExpired()
        {
            // Iterates a copy, because each expiry removes the timer from RunningTimers.
            var timers = new List<TimerInfoSO>(Data.RunningTimers);
            for (int i = 0; i < timers.Count; i++)
            {
                SetExpiredIfRunning(timers[i]);
            }
        }

        /// <summary>
        /// The caller must already have taken the timer out of the running list. Saving comes
        /// before the signal and the id actions, so both see the stored expired state and may
        /// create a new timer under the same id.
        /// </summary>
        private void Expire(TimerInfoSO timerInfo)
        {
            timerInfo.IsExpired = true;
            Data.AddExpiredTimer(timerInfo);
            Save();

            OnRefreshSignal.Dispatch(TimerRefreshEvent.Expired, timerInfo);

            ExpiredCallback callback;
            if (_expiredCallbacks.TryGetValue(timerInfo.ID, out callback))
            {
                callback.Execute(timerInfo);
            }
        }
        #endregion

        #region Get methods
        public TimerInfoSO GetTimerInfo(string id)
        {
            return Data.GetTimerInfo(id);
        }

        public TimerInfoSO GetRunningTimerInfo(string id)
        {
            return Data.GetRunningTimerInfo(id);
        }

        public TimerInfoSO GetExpiredTimerInfo(string id)
        {
            return Data.GetExpiredTimerInfo(id);
        }

        /// <summary>
        /// Passes only expired timers not yet marked consumed; a copy is iterated so the callback
        /// may remove or recreate timers.
        /// </summary>
        public void GetUnconsumedExpiredTimers(Action<TimerInfoSO> callbackAction)
        {
            var timers = new List<TimerInfoSO>(Data.ExpiredTimers);
            for (int i = 0; i < timers.Count; i++)
            {
                if (!timers[i].IsConsumed)
                {
                    callbackAction(timers[i]);
                }
            }
        }

        public List<TimerInfoSO> GetRunningTimersWithPrefix(string prefix)
        {
            return Data.RunningTimers.FindAll(x => x.ID.StartsWith(prefix));
        }

        public List<TimerInfoSO> GetExpiredTimersWithPrefix(string prefix)
        {
            return Data.ExpiredTimers.FindAll(x => x.ID.StartsWith(prefix));
        }

        /// <summary>
        /// Running timers come first in the result, then expired ones.
        /// </summary>
        public List<TimerInfoSO> GetTimersWithPrefix(string prefix)
        {
            var result = GetRunningTimersWithPrefix(prefix);
            result.AddRange(GetExpiredTimersWithPrefix(prefix));
            return result;
        }
        #endregion

        #region Expiration duration methods
        /// <summary>
        /// Seconds left, never negative: an expiry 30,000,000 ticks away gives 3.0, and a passed
        /// expiry gives 0.
        /// </summary>
        public double GetTimerExpirationDuration(TimerInfoSO timer)
        {
            return Math.Max(0d, (double)(timer.ExpireTicks - GetCurrentTicks()) / TimeSpan.TicksPerSecond);
        }

        public string GetTimerExpirationDurationFormat(TimerInfoSO timerInfoSO)
        {
            return DateTimeHelper.FormatTimeIntervalDigital((float)GetTimerExpirationDuration(timerInfoSO));
        }

        public string GetTimerExpirationDurationFormat(string timerID)
        {
            TimerInfoSO timerInfo = GetTimerInfo(timerID);
            // An unknown id gives the text n/a instead of a time.
            return timerInfo != null ? GetTimerExpirationDurationFormat(timerInfo) : "n/a";
        }
        #endregion

        #region Is methods
        public bool IsTimerRunning(string id)
        {
            return Data.GetRunningTimerInfo(id) != null;
        }

        public bool IsTimerExpired(string id)
        {
            return Data.GetExpiredTimerInfo(id) != null;
        }

        public bool IsTimerDefined(string id)
        {
            return Data.GetTimerInfo(id) != null;
        }
        #endregion

        #region Refresh methods
        /// <summary>
        /// Expires one timer whose time has come; returns false when it is null, already expired,
        /// still in the future, or no longer in the running list.
        /// </summary>
        public bool RefreshTimerInfo(TimerInfoSO timerInfo)
        {
            if (timerInfo == null || timerInfo.IsExpired || timerInfo.ExpireTicks > GetCurrentTicks())
            {
                return false;
            }

            if (!Data.RemoveRunningTimer(timerInfo))
            {
                return false;
            }

            Expire(timerInfo);
            return true;
        }

        /// <summary>
        /// Reads the clock once so all timers due at this instant expire in one pass; stops at the
        /// first one still in the future.
        /// </summary>
        public void RefreshAll()
        {
            long now = GetCurrentTicks();
            while (Data.RunningTimers.Count > 0 && Data.RunningTimers[0].ExpireTicks <= now)
            {
                TimerInfoSO timerInfo = Data.RunningTimers[0];
                Data.RunningTimers.RemoveAt(0);
                Expire(timerInfo);
            }
        }
        #endregion

        #region Date methods
        /// <summary>
        /// UTC keeps stored expiries unaffected by the device's time zone or daylight saving
        /// changes.
        /// </summary>
        public DateTime GetCurrentDateTime()
        {
            return DateTime.UtcNow;
        }

        public long GetCurrentTicks()
        {
            return GetCurrentDateTime().Ticks;
        }
        #endregion

        /// <summary>
        /// Writes nothing until the storage has been loaded.
        /// </summary>
        public void Save()
        {
            if (_storage != null)
            {
                _storage.Save();
            }
        }
    }
}
