/*
 * Base behaviour that calls OnConsume for every timer that has expired and is not yet consumed,
 * whatever its ID. At Start it refreshes all timers and hands OnConsume to the manager's
 * GetUnconsumedExpiredTimers. While enabled, it also reacts to each refresh event for such a
 * timer.
 */
using UnityEngine;

namespace Assets.Scripts.Core.Timer
{
    public abstract class AConsumeTimersListener : MonoBehaviour
    {
        #region MonoBehaviour API
        protected virtual void Start()
        {
            LinkRefreshSignal();
            CheckStates();
        }

        protected virtual void OnEnable()
        {
            LinkRefreshSignal();
        }

        protected virtual void OnDisable()
        {
            UnlinkRefreshSignal();
        }
        #endregion

        #region Callbacks
        private void LinkRefreshSignal()
        {
            if (Singleton<TimerManager>.Instance.tm != null)
            {
                Singleton<TimerManager>.Instance.tm.OnRefreshSignal.AddListener(OnTimerRefresh);
            }
        }

        private void UnlinkRefreshSignal()
        {
            // Both checks are needed, since Instance is null once the application has begun
            // quitting and tm may be unset.
            if (Singleton<TimerManager>.Instance != null &&
                Singleton<TimerManager>.Instance.tm != null)
            {
                Singleton<TimerManager>.Instance.tm.OnRefreshSignal.RemoveListener(OnTimerRefresh);
            }
        }

        private void CheckStates()
        {
            var manager = Singleton<TimerManager>.Instance.tm;
            if (manager == null)
            {
                return;
            }

            manager.RefreshAll();
            manager.GetUnconsumedExpiredTimers(OnConsume);
        }

        private void OnTimerRefresh(TimerRefreshEvent refreshEvent, TimerInfoSO refreshedTimer)
        {
            // Unlike the single-timer listener, there is no ID filter here: any expired,
            // unconsumed timer is passed on.
            if (refreshedTimer != null && refreshedTimer.IsExpired && !refreshedTimer.IsConsumed)
            {
                OnConsume(refreshedTimer);
            }
        }
        #endregion

        protected abstract void OnConsume(TimerInfoSO timer);
    }
}
