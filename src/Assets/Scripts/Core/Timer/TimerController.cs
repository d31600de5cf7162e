/*
 * Binds to one timer by ID through TimerManager.Instance.tm, holds its TimerInfoSO and derives a
 * TimerState from it: Undefined with no ID, NotRunning when the ID has no timer, otherwise Running
 * or Expired. Changes reach OnStateChange and SignalOnTimerStateChange. While Running, a coroutine
 * pushes the remaining seconds every UpdateFrequency real-time seconds to SignalOnTimeChange and
 * UpdateTime. Enabling the component or setting an ID clears the controller and then rebuilds it,
 * and disabling clears it. The start, add, remove and expire methods only forward the ID to the
 * manager; this class changes CurrentTimerInfo only on a restart or in OnTimerRefresh.
 */
using UnityEngine;
using System.Collections;
using strange.extensions.signal.impl;
using System;

namespace Assets.Scripts.Core.Timer
{
    public class TimerController : MonoBehaviour
    {
        public enum TimerState { Undefined = 0, NotRunning = 1, Running = 2, Expired = 3 }


        [UnityEngine.SerializeField]
        [UnityEngine.HideInInspector]
        private TimerState _state = TimerState.Undefined;
        public TimerState State
        {
            get
            {
                return _state;
            }
            // Dispatches only on a real change. ClearController writes _state directly so it can
            // reset without notifying.
            private set
            {
                if (State != value)
                {
                    _state = value;
                    DispatchStateChange();
                }
            }
        }

        [UnityEngine.SerializeField]
        [UnityEngine.HideInInspector]
        private string _timerID;

        public string TimerID
        {
            get
            {
                return _timerID;
            }
            set
            {
                // Assigning the property restarts the controller, so listeners see the new timer's
                // state right away.
                SetTimerID(value);
            }
        }

        /// <summary>
        /// Compared by reference with timers coming from the refresh signal, so it must be the
        /// manager's own object.
        /// </summary>
        protected TimerInfoSO CurrentTimerInfo;
        public string TimerParam
        {
            get
            {
                if (CurrentTimerInfo != null)
                {
                    return CurrentTimerInfo.Param;
                }

                return null;
            }
        }

        private Coroutine _runningCoroutine = null;
        //this is controls frequency of updates on UI in seconds (e.g 0.25 means that UI will be updated every 0.25 second if timer running)
        [UnityEngine.HideInInspector]
        public float UpdateFrequency = 0.25f;

        private Signal<TimerState> _signalOnTimerStateChange;
        /// <summary>
        /// Created lazily. The dispatch code checks the backing field, so nothing is sent until a
        /// listener asks for the signal.
        /// </summary>
        public Signal<TimerState> SignalOnTimerStateChange { get { if (_signalOnTimerStateChange == null) { _signalOnTimerStateChange = new Signal<TimerState>(); } return _signalOnTimerStateChange; } }

        private Signal<double> _signalOnTimeChange;
        public Signal<double> SignalOnTimeChange { get { if (_signalOnTimeChange == null) { _signalOnTimeChange = new Signal<double>(); } return _signalOnTimeChange; } }


        /// <summary>
        /// In Unity, OnEnable runs before Start, so an enabled object with an ID restarts twice.
        /// The second pass finds the same state and re-dispatches it through the forced path.
        /// </summary>
        protected virtual void Start()
        {
            if (string.IsNullOrEmpty(_timerID))
            {
                State = TimerState.Undefined;
                return;
            }

            RestartController();
        }

        protected virtual void OnEnable()
        {
            RestartController();
        }

        protected virtual void OnDisable()
        {
            ClearController();
        }


        public void SetTimerID(string timerID)
        {
            ClearController();
            // An empty ID is stored as null, which leaves the controller Undefined.
            if (String.IsNullOrEmpty(timerID))
            {
                _timerID = null;
            }
            else
            {
                _timerID = timerID;
            }

            RestartController();
        }

        public double GetRemainingTimeInSeconds()
        {
            if (CurrentTimerInfo != null)
            {
                return TimerManager.Instance.tm.GetTimerExpirationDuration(CurrentTimerInfo);
            }

            // -1 means no timer is bound.
            return -1.0d;
        }

		public string GetTimerExpirationTimeFormat()
		{			
			if (CurrentTimerInfo != null) 
			{
				return TimerManager.Instance.tm.GetTimerExpirationDurationFormat (CurrentTimerInfo);
			}

			return null;
		}
            

        public virtual void UpdateTime()
        {
        }

        protected virtual void OnStateChange(TimerState newState)
        {
        }

        public void StartTimer(float durationInSeconds, string param = null)
        {
            if (String.IsNullOrEmpty(_timerID)) { return; }

            ITimerManager tm = TimerManager.Instance.tm;
            tm.CreateTimer(_timerID, durationInSeconds, param);
        }


        public void StartTimer(double durationInSeconds, string param = null)
        {
            // Narrowed to float, so very large or very precise durations lose precision.
            StartTimer((float)durationInSeconds, param);
        }

        public void AddTime(float timeInSeconds)
        {
            if (String.IsNullOrEmpty(_timerID)) { return; }

            ITimerManager tm = TimerManager.Instance.tm;
            tm.IncreaseTimerIfRunning(_timerID, timeInSeconds);
        }

        public void RemoveTime(float timeInSeconds)
        {
            if (String.IsNullOrEmpty(_timerID)) { return; }

            ITimerManager tm = TimerManager.Instance.tm;
            tm.DecreaseTimerIfRunning(_timerID, timeInSeconds);
        }

        public void ExpireTimer()
        {
            if (String.IsNullOrEmpty(_timerID)) { return; }

            ITimerManager tm = TimerManager.Instance.tm;
            tm.SetExpiredIfRunning(_timerID);
        }

        public void RemoveExpiredTimer()
        {
            if (String.IsNullOrEmpty(_timerID)) { return; }

            ITimerManager tm = TimerManager.Instance.tm;
            tm.RemoveTimer(_timerID);
        }

        public DateTime GetCurrentDateTime()
        {
            return TimerManager.Instance.tm.GetCurrentDateTime();
        }




        /// <summary>
        /// The virtual hook runs before the signal, so subclasses react before outside listeners
        /// do.
        /// </summary>
        private void DispatchStateChange()
        {
            OnStateChange(_state);
            if (_signalOnTimerStateChange != null) { _signalOnTimerStateChange.Dispatch(_state); }
        }

        /// <summary>
        /// Resets _state to Undefined without dispatching, so the next UpdateState sees a change
        /// from Undefined and links the refresh signal again.
        /// </summary>
        private void ClearController()
        {
            UnlinkRefreshSignal();
            CurrentTimerInfo = null;

            if (_runningCoroutine != null)
            {
                StopCoroutine(_runningCoroutine);
                _runningCoroutine = null;
            }

            _state = TimerState.Undefined;

        }

        private void RestartController()
        {
            if (!String.IsNullOrEmpty(_timerID))
            {

                ITimerManager tm = TimerManager.Instance.tm;

                if (tm != null)
                {
                    CurrentTimerInfo = tm.GetTimerInfo(TimerID);
                }
            }


            UpdateState(true);
        }

        /// <summary>
        /// Runs one update at once, then one after each real-time wait, which ignores
        /// Time.timeScale. It ends itself and clears the field once the state is no longer Running.
        /// </summary>
        private IEnumerator UpdateCoroutine(float updateFrequency)
        {
            DoTimeUpdate();
            while (true)
            {
                yield return new WaitForSecondsRealtime(updateFrequency);
                if (State != TimerState.Running)
                {
                    _runningCoroutine = null;
                    yield break;
                }

                DoTimeUpdate();
            }
        }

        protected virtual void DoTimeUpdate()
        {
            if (_signalOnTimeChange != null) { _signalOnTimeChange.Dispatch(GetRemainingTimeInSeconds()); }

            UpdateTime();
        }

        /// <summary>
        /// Linking is skipped while Undefined because no timer ID is set then.
        /// </summary>
        private void LinkRefreshSignalIfNeeded()
        {
            if (State != TimerState.Undefined)
            {
                if (TimerManager.Instance && TimerManager.Instance.tm != null)
                {
                    TimerManager.Instance.tm.OnRefreshSignal.AddListener(OnTimerRefresh);
                }
                else
                {
                    Debug.LogError("-----------------LINK---------------- " + TimerID + " failed ");
                }
            }
        }

        private void UnlinkRefreshSignal()
        {
            if (TimerManager.Instance != null && TimerManager.Instance.tm != null)
            {
                TimerManager.Instance.tm.OnRefreshSignal.RemoveListener(OnTimerRefresh);
            }
        }





        /// <summary>
        /// Works out the state from CurrentTimerInfo. With an ID but no record, it asks the manager
        /// again and recurses once if one is found, but that call does not pass forceUpdateState.
        /// Example after a restart with a running timer: Undefined becomes Running, the coroutine
        /// starts, listeners are told, and the refresh signal is linked because the old state was
        /// Undefined. If the state is unchanged, forceUpdateState re-dispatches it and starts a
        /// missing coroutine.
        /// </summary>
        private void UpdateState(bool forceUpdateState = false)
        {

            TimerState newState;
            if (CurrentTimerInfo == null)
            {
                newState = string.IsNullOrEmpty(_timerID) ? TimerState.Undefined : TimerState.NotRunning;
                if (newState == TimerState.NotRunning)
                {

                    // Leaves the state untouched while the manager has no ITimerManager yet.
                    if (TimerManager.Instance.tm == null) { return; }

                    CurrentTimerInfo = TimerManager.Instance.tm.GetTimerInfo(_timerID);

                    if (CurrentTimerInfo != null) { UpdateState(); return; }
                }

            }
            else
            {
                newState = CurrentTimerInfo.IsExpired ? TimerState.Expired : TimerState.Running;
            }



            if (State != newState)
            {
                if (newState == TimerState.Running)
                {
                    // Coroutines cannot start on inactive objects; OnEnable restarts the
                    // controller later.
                    if (gameObject.activeInHierarchy)
                    {
                        _runningCoroutine = StartCoroutine(UpdateCoroutine(UpdateFrequency));
                    }
                }
                else if (State == TimerState.Running)
                {
                    if (_runningCoroutine != null)
                    {
                        if (_runningCoroutine != null)
                        {
                            StopCoroutine(_runningCoroutine);
                            _runningCoroutine = null;
                        }
                    }
                }

                TimerState oldState = State;
                // State is set before linking or unlinking, because LinkRefreshSignalIfNeeded
                // reads State.
                State = newState;

                if (newState == TimerState.Undefined)
                {
                    UnlinkRefreshSignal();
                }
                else if (oldState == TimerState.Undefined)
                {
                    LinkRefreshSignalIfNeeded();
                }
            }
            else if (forceUpdateState)
            {
                if (newState == TimerState.Running && _runningCoroutine == null && gameObject.activeInHierarchy)
                {
                    _runningCoroutine = StartCoroutine(UpdateCoroutine(UpdateFrequency));
                }
                DispatchStateChange();
            }
        }

        /// <summary>
        /// If the bound record is disposed, it is dropped and UpdateState looks the ID up again. A
        /// NotRunning controller adopts any non-disposed timer with its ID. Otherwise a newly Added
        /// record with the same ID replaces the held object.
        /// </summary>
        private void OnTimerRefresh(TimerRefreshEvent refreshEvent, TimerInfoSO refreshedTimer)
        {
            if (refreshedTimer != null)
            {
                if (refreshedTimer == CurrentTimerInfo)
                {
                    if (refreshEvent == TimerRefreshEvent.Disposed)
                    {
                        CurrentTimerInfo = null;
                    }

                    UpdateState();
                }
                else if (State == TimerState.NotRunning)
                {
                    if (refreshedTimer.ID == _timerID && refreshEvent != TimerRefreshEvent.Disposed)
                    {
                        CurrentTimerInfo = refreshedTimer;
                        UpdateState();
                    }
                }
                else if (refreshEvent == TimerRefreshEvent.Added && refreshedTimer.ID == CurrentTimerInfo.ID)
                {
                    CurrentTimerInfo = refreshedTimer;
                    UpdateState();
                }
            }
        }
    }
}
