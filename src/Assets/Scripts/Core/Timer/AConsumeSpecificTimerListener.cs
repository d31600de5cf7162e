/*
 * Base behaviour that watches one timer, chosen by TimerID, and calls OnConsume when that timer
 * has expired but is not yet consumed. Setting an ID subscribes to the timer manager's refresh
 * signal and checks the timer's state at once, and later refresh events for the same ID also
 * trigger OnConsume. Enabling and disabling the behaviour add and remove the subscription. The
 * looked-up timer info is cached until the ID changes or the timer is disposed.
 */
using UnityEngine;

namespace Assets.Scripts.Core.Timer
{
    public abstract class AConsumeSpecificTimerListener : MonoBehaviour
    {
        [SerializeField, HideInInspector] private string _timerID;

        public string TimerID { get { return _timerID; } set { this.SetTimerID(value); } }

        private TimerInfoSO _currentTimerInfo;

        protected virtual void Start() 
        {
            //Setting again the same value will initialize the timer (if it's not already initialized)
            SetTimerID(_timerID);
        }

        protected virtual void OnEnable()
        {
            LinkRefreshSignalIfNeeded();
        }

        protected virtual void OnDisable()
        {
            UnlinkRefreshSignal();
        }

        public void SetTimerID(string timerID)
        {
            // A null or empty ID clears the stored ID and unsubscribes, so no further refresh
            // events reach this listener.
            if (string.IsNullOrEmpty(timerID))
            {
                _timerID = null;
                UnlinkRefreshSignal();
                return;
            }

            // Only a different ID drops the cached info, so setting the same ID again reuses it.
            if (timerID != _timerID)
            {
                _currentTimerInfo = null;
            }

            _timerID = timerID;
            LinkRefreshSignalIfNeeded();
            CheckState();
        }

        private void LinkRefreshSignalIfNeeded()
        {
            if (!string.IsNullOrEmpty(_timerID))
            {
                Singleton<TimerManager>.Instance.tm.OnRefreshSignal.AddListener(OnTimerRefresh);
            }
        }

        private void UnlinkRefreshSignal()
        {
            // This check matters during shutdown, when the singleton's Instance returns null once
            // the application has begun quitting.
            if (Singleton<TimerManager>.Instance != null)
            {
                Singleton<TimerManager>.Instance.tm.OnRefreshSignal.RemoveListener(OnTimerRefresh);
            }
        }

        private void CheckState()
        {
            var manager = Singleton<TimerManager>.Instance.tm;
            if (manager == null)
            {
                return;
            }

            if (_currentTimerInfo == null)
            {
                // The info is fetched once and cached; if the manager has no timer for this ID,
                // nothing is checked until the next call.
                _currentTimerInfo = Singleton<TimerManager>.Instance.tm.GetTimerInfo(_timerID);
                if (_currentTimerInfo == null)
                {
                    return;
                }
            }

            // The timer is refreshed before its flags are read, so the expired and consumed checks
            // use the refreshed state.
            manager.RefreshTimerInfo(_currentTimerInfo);
            if (_currentTimerInfo.IsExpired && !_currentTimerInfo.IsConsumed)
            {
                OnConsume(_currentTimerInfo);
            }
        }

        private void OnTimerRefresh(TimerRefreshEvent refreshEvent, TimerInfoSO refreshedTimer)
        {
            if (refreshedTimer.IsExpired && !refreshedTimer.IsConsumed && refreshedTimer.ID == _timerID)
            {
                OnConsume(refreshedTimer);
            }

            // A disposed timer drops the cache, so the next state check looks the timer up again.
            if (refreshEvent == TimerRefreshEvent.Disposed)
            {
                _currentTimerInfo = null;
            }
        }

        protected abstract void OnConsume(TimerInfoSO timer);
    }
}
