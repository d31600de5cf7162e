/*
 * Tracks named countdown timers against UTC wall-clock time and moves them from running to
 * expired, keeping all state in a TimeManagerVO so it can be stored and restored. One instance is
 * created through Init and reached through Instance. Its constructor registers Refresh with
 * UpdateSingleton to run every 5 seconds, and the query methods also call Refresh first so their
 * answers are current between ticks. When a timer expires, global listeners on SignalExpiredTimer
 * and per-id callbacks kept in ExpiredCallback objects are notified. SignalRefresh fires after
 * every change so views can redraw.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.External_Assets.Utils.time;
using strange.extensions.signal.impl;

namespace Assets.External_Assets.Utils.time.timeManager
{
    public class TimeManager
    {
        /// <summary>
        /// Dispatched only by Refresh when a timer's time runs out, not by SetExpiredIfRunning.
        /// </summary>
        public Signal<TimerInfoVO> SignalExpiredTimer;
        public Signal SignalRefresh;

        /// <summary>
        /// Scratch list reused by Refresh: due ids are gathered here during the dictionary walk and
        /// removed afterwards, because removing from _RunningTimer inside its own foreach would
        /// throw.
        /// </summary>
        readonly List<string> m_MoveToExpired = new List<string>();
        private readonly TimeManagerVO m_TimeManagerVO;
        /// <summary>
        /// Per-id callbacks live only in memory, not in TimeManagerVO, so they must be registered
        /// again after the state is restored.
        /// </summary>
        readonly Dictionary<string, ExpiredCallback> m_SignalExpiredTimerById;

        static TimeManager m_Instance;

        public TimeManager(TimeManagerVO timeManagerVO)
        {
            m_TimeManagerVO = timeManagerVO;

            SignalExpiredTimer = new Signal<TimerInfoVO>();
            SignalRefresh = new Signal();
            m_SignalExpiredTimerById = new Dictionary<string, ExpiredCallback>();

            // Periodic check every 5 seconds; the immediate Refresh below expires any timers whose
            // time passed while the restored data was not being ticked.
            UpdateSingleton.Instance.Add(Refresh,5f);
            Refresh();
        }

        /// <summary>
        /// The id need not be a timer yet, and a callback added twice for one id is kept once
        /// because ExpiredCallback ignores duplicates.
        /// </summary>
        public void AddSignalExpired(string id, Action<TimerInfoVO> action)
        {
            if (!m_SignalExpiredTimerById.ContainsKey(id))
            {
                m_SignalExpiredTimerById[id] = new ExpiredCallback();
            }
            ExpiredCallback currentCallBack = m_SignalExpiredTimerById[id];
            currentCallBack.AddAction(action);
        }

        public void RemoveSignalExpired(string id, Action<TimerInfoVO> action)
        {
            if (m_SignalExpiredTimerById.ContainsKey(id))
            {
                ExpiredCallback currentCallBack = m_SignalExpiredTimerById[id];
                currentCallBack.RemoveAction(action);
            }
        }

        /// <summary>
        /// Drops all expired entries, including those not yet taken by IsFirstTimeExpiredRequest;
        /// running timers stay.
        /// </summary>
        public void RemoveExpireted()
        {
            m_TimeManagerVO._ExpiredTimer.Clear();
            m_TimeManagerVO._FirstTimeExpiredRequestTimer.Clear();
        }

        public void Clear()
        {
            RemoveExpireted();
            m_TimeManagerVO._RunningTimer.Clear();
        }

        public void ExpiredAll(bool firstTimeExpirateRequest)
        {
            // Keys are copied first because SetExpiredIfRunning removes each key from
            // _RunningTimer.
            List<string> keys = m_TimeManagerVO._RunningTimer.Keys.ToList();
            for (int i = 0; i < keys.Count; i++)
            {
                string key = keys[i];
                SetExpiredIfRunning(key, firstTimeExpirateRequest);
            }
        }

        /// <summary>
        /// Starts or restarts a timer, returning true when the id was already running or expired
        /// and is replaced, and false for a new id. For example, a call with 60 at 12:00:00 UTC
        /// gives an expiry of 12:01:00 UTC and a duration of 60.
        /// </summary>
        public bool CreateTimer(string id, float expiredSecond)
        {
            TimerInfoVO timer = new TimerInfoVO();
            timer._Id = id;
            timer._ExpirateDateTime = DateTime.UtcNow.Add(TimeSpan.FromSeconds(expiredSecond));
            timer._ExpirateDateTimeString = timer._ExpirateDateTime.ToString();
            timer._IsExpired = false;
            timer._Duration = expiredSecond;

            if (m_TimeManagerVO._RunningTimer.ContainsKey(id))
            {
                m_TimeManagerVO._RunningTimer[id] = timer;
                SignalRefresh.Dispatch();
                return true;
            }

            // A restarted expired timer also loses its pending first-time entry, so it can be
            // reported again when it next expires.
            if (m_TimeManagerVO._ExpiredTimer.ContainsKey(id))
            {
                RemoveFromExpiredAndFirstTime(id);
                m_TimeManagerVO._RunningTimer[id] = timer;
                SignalRefresh.Dispatch();
                return true;
            }

            m_TimeManagerVO._RunningTimer[id] = timer;
            SignalRefresh.Dispatch();
            return false;
        }

        /// <summary>
        /// Moves only a running timer's expiry; a negative addSecond shortens it, and the change is
        /// acted on at the next Refresh.
        /// </summary>
        public bool IncreaseTimerIfRunning(string id, float addSecond)
        {
            if (m_TimeManagerVO._RunningTimer.ContainsKey(id))
            {
                m_TimeManagerVO._RunningTimer[id]._ExpirateDateTime = m_TimeManagerVO._RunningTimer[id]._ExpirateDateTime.Add(TimeSpan.FromSeconds(addSecond));
                m_TimeManagerVO._RunningTimer[id]._ExpirateDateTimeString = m_TimeManagerVO._RunningTimer[id]._ExpirateDateTime.ToString();
                SignalRefresh.Dispatch();
                return true;
            }
            return false;
        }

        private bool IsExpirated(DateTime date)
        {
            // An expiry equal to the current time already counts as expired.
            return DateTime.UtcNow.CompareTo(date) >= 0;
        }

        private void RemoveFromExpiredAndFirstTime(string id)
        {
            m_TimeManagerVO._ExpiredTimer.Remove(id);
            if (m_TimeManagerVO._FirstTimeExpiredRequestTimer.ContainsKey(id))
            {
                m_TimeManagerVO._FirstTimeExpiredRequestTimer.Remove(id);
            }
            SignalRefresh.Dispatch();
        }

        public void RemoveTimer(string id)
        {
            m_TimeManagerVO._RunningTimer.Remove(id);
            m_TimeManagerVO._ExpiredTimer.Remove(id);
            m_TimeManagerVO._FirstTimeExpiredRequestTimer.Remove(id);
            SignalRefresh.Dispatch();
        }

        /// <summary>
        /// Returns null when the id is neither running nor expired.
        /// </summary>
        public TimerInfoVO GetTimerInfo(string id)
        {
            Refresh();
            if (m_TimeManagerVO._ExpiredTimer.ContainsKey(id))
            {
                return m_TimeManagerVO._ExpiredTimer[id];
            }
            if (m_TimeManagerVO._RunningTimer.ContainsKey(id))
            {
                return m_TimeManagerVO._RunningTimer[id];
            }

            return null;   
        }

        /// <summary>
        /// Remaining seconds are the expiry minus now, so an expiry at 12:01:00 read at 12:00:30
        /// gives 30. The value goes negative for timers expired by Refresh, which keep their
        /// expiry, and stays near zero for timers forced by SetExpiredIfRunning, which move their
        /// expiry to the moment of the call.
        /// </summary>
        public double GetTimerInfoExpireteTime(TimerInfoVO timer)
        {
            return timer._ExpirateDateTime.Subtract(GetCurrentTime()).TotalSeconds;
        }

        public string GetTimerInfoExpireteTimeFormat(TimerInfoVO timer)
        {
            float timeInSecond = (float)GetTimerInfoExpireteTime(timer);
            return DateTimeHelper.FormatTimeIntervalDigital(timeInSecond);
        }

        /// <summary>
        /// Unlike the overload above, this looks the timer up, which runs Refresh, and returns
        /// "n/a" for an unknown id.
        /// </summary>
        public string GetTimerInfoExpireteTimeFormat(string timerId)
        {
            TimerInfoVO timer = GetTimerInfo(timerId);

            if (timer == null)
            {
                return "n/a";
            }

            float timeInSecond = (float)GetTimerInfoExpireteTime(timer);

            return DateTimeHelper.FormatTimeIntervalDigital(timeInSecond);
        }

        public bool IsRunning(string id)
        {
            Refresh();
            return m_TimeManagerVO._RunningTimer.ContainsKey(id);
        }

        public bool IsExpired(string id)
        {
            Refresh();
            return m_TimeManagerVO._ExpiredTimer.ContainsKey(id);
        }

        /// <summary>
        /// Does not call Refresh, but the answer is the same either way because Refresh only moves
        /// ids between the two dictionaries checked here.
        /// </summary>
        public bool IsExist(string id)
        {
            return m_TimeManagerVO._ExpiredTimer.ContainsKey(id) || m_TimeManagerVO._RunningTimer.ContainsKey(id);
        }

        //moze byt len raz
        public bool IsFirstTimeExpiredRequest(string id)
        {
            Refresh();
            // Consuming read: the first call after expiry returns true and removes the entry, so
            // later calls return false until the timer expires again.
            if (m_TimeManagerVO._FirstTimeExpiredRequestTimer.ContainsKey(id))
            {
                m_TimeManagerVO._FirstTimeExpiredRequestTimer.Remove(id);
                return true;
            }

            return false;
        }
        
        /// <summary>
        /// Forces a running timer to expire now, setting its expiry to the current time. Unlike
        /// Refresh, it adds the first-time entry only when firstTimeExpirateRequest is true and
        /// notifies only the per-id callbacks, not SignalExpiredTimer. When the id is not running
        /// it does nothing and returns false.
        /// </summary>
        public bool SetExpiredIfRunning(string id, bool firstTimeExpirateRequest)
        {
            if (m_TimeManagerVO._RunningTimer.ContainsKey(id))
            {
                TimerInfoVO timer = m_TimeManagerVO._RunningTimer[id];
                timer._IsExpired = true;
                timer._ExpirateDateTime = GetCurrentTime();
                timer._ExpirateDateTimeString = timer._ExpirateDateTime.ToString();
                m_TimeManagerVO._RunningTimer.Remove(id);
                m_TimeManagerVO._ExpiredTimer[id] = timer;
                
                if (firstTimeExpirateRequest)
                {
                    m_TimeManagerVO._FirstTimeExpiredRequestTimer[id] = timer;
                }
                
                if (m_SignalExpiredTimerById.ContainsKey(id))
                {
                    ExpiredCallback currentCallBack = m_SignalExpiredTimerById[id];
                    currentCallBack.Execute(timer);
                }
                
                SignalRefresh.Dispatch();
                return true;
            }
            return false;
        }

        /// <summary>
        /// The returned lists are new, but the TimerInfoVO objects in them are the live ones held
        /// by the manager.
        /// </summary>
        public List<TimerInfoVO> GetExpiredIds()
        {
            return m_TimeManagerVO._ExpiredTimer.Values.ToList();
        }

        public List<TimerInfoVO> GetRunningIds()
        {
            return m_TimeManagerVO._RunningTimer.Values.ToList();
        }

        public List<TimerInfoVO> GetViewFirstTimeExpiredRequest()
        {
            return m_TimeManagerVO._FirstTimeExpiredRequestTimer.Values.ToList();
        }

        public DateTime GetCurrentTime()
        {
            return DateTime.UtcNow;
        }
        /// <summary>
        /// Works in two passes. The first pass marks every due timer as expired and records it in
        /// the expired and first-time dictionaries. The second removes it from running and notifies
        /// listeners. Timers expired here always get a first-time entry, and SignalRefresh fires
        /// once per call and only when at least one timer expired.
        /// </summary>
        void Refresh()
        {
            foreach (KeyValuePair<string, TimerInfoVO> timer in m_TimeManagerVO._RunningTimer)
            {
                if (IsExpirated(timer.Value._ExpirateDateTime))
                {
                    timer.Value._IsExpired = true;
                    m_TimeManagerVO._FirstTimeExpiredRequestTimer[timer.Value._Id] = timer.Value;
                    m_TimeManagerVO._ExpiredTimer[timer.Value._Id] = timer.Value;
                    m_MoveToExpired.Add(timer.Value._Id);
                    
                }
            }

            if (m_MoveToExpired.Count > 0)
            {
                for (int i = 0; i < m_MoveToExpired.Count; i++)
                {
                    string id = m_MoveToExpired[i];
                    TimerInfoVO timer;
                    if (!m_TimeManagerVO._RunningTimer.TryGetValue(id, out timer))
                    {
                        continue;
                    }
                    m_TimeManagerVO._RunningTimer.Remove(id);
                    SignalExpiredTimer.Dispatch(timer);

                    if (m_SignalExpiredTimerById.ContainsKey(id))
                    {
                        ExpiredCallback currentCallBack = m_SignalExpiredTimerById[id];
                        currentCallBack.Execute(timer);
                    }
                }
                m_MoveToExpired.Clear();
                
                SignalRefresh.Dispatch();
            }
        }

        /// <summary>
        /// Must be called exactly once before Instance is used; a second call throws.
        /// </summary>
        public static void Init(TimeManagerVO timeManagerVO)
        {
            if (m_Instance == null)
            {
                m_Instance = new TimeManager(timeManagerVO);
            }
            else
            {
                throw new NotImplementedException("Instancia uz bola z inicializovana");
            }
        }

        public static TimeManager Instance
        {
            get
            {
                if (m_Instance == null)
                {
                    throw new NotImplementedException("aplikacia nieje z inicializovana");
                }

                return m_Instance;
            }
        }
    }
}
