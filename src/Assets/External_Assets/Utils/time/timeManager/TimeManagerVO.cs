/*
 * Holds the serializable timer state and a debug view of it. A timer id sits in either
 * _RunningTimer or _ExpiredTimer, moved between them by TimeManager. _FirstTimeExpiredRequestTimer
 * holds expired timers whose expiry has not yet been consumed through IsFirstTimeExpiredRequest.
 * TimerManazerView copies all three into lists on every SignalRefresh so they can be inspected on
 * a GameObject.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.External_Assets.Utils.time.timeManager
{
    [Serializable]
    public class TimeManagerVO
    {
        public Dictionary<string, TimerInfoVO> _ExpiredTimer = new Dictionary<string, TimerInfoVO>();
        public Dictionary<string, TimerInfoVO> _RunningTimer = new Dictionary<string, TimerInfoVO>();
        // Nestihnute pozbierane
        public Dictionary<string, TimerInfoVO> _FirstTimeExpiredRequestTimer = new Dictionary<string, TimerInfoVO>();
    }

    [Serializable]
    public class TimerInfoVO
    {
        public string _Id;
        public DateTime _ExpirateDateTime;
        /// <summary>
        /// Text form of _ExpirateDateTime, written with DateTime.ToString whenever the expiry
        /// changes.
        /// </summary>
        public string _ExpirateDateTimeString;
        public float _Duration;
        public bool _IsExpired;
    }

    class TimerManazerView : MonoBehaviour
    {
        public List<TimerInfoVO> ExpiredItems;
        public List<TimerInfoVO> RunningItems;
        public List<TimerInfoVO> FirstTimeExpiredRequest;

        /// <summary>
        /// Requires TimeManager.Init to have run already, since Instance throws otherwise.
        /// </summary>
        private void Start()
        {
            TimeManager.Instance.SignalRefresh.AddListener(RefreshView);
            RefreshView();
        }

        private void OnDestroy()
        {
            TimeManager.Instance.SignalRefresh.RemoveListener(RefreshView);
        }

        void RefreshView()
        {
            ExpiredItems = TimeManager.Instance.GetExpiredIds();
            RunningItems =  TimeManager.Instance.GetRunningIds();
            FirstTimeExpiredRequest = TimeManager.Instance.GetViewFirstTimeExpiredRequest();
        }
    }
}
