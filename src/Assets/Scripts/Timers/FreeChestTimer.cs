/*
 * A free chest timer, 24 hours by default: Awake fixes its ID before the base Start runs, and
 * Start begins a HourDuration-long countdown when the timer is not running. Each state change is
 * announced on the static OnFreeChestChange signal.
 */
using Assets.Scripts.Core.Timer;
using strange.extensions.signal.impl;

namespace Assets.Scripts.Timers
{
    public class FreeChestTimer : TimerController
    {
        public static string Timer1ID = "FreeChest1";

        private static Signal _onFreeChestChange;

        public static Signal OnFreeChestChange
        {
            get
            {
                if (_onFreeChestChange == null)
                {
                    _onFreeChestChange = new Signal();
                }

                return _onFreeChestChange;
            }
        }

        public int HourDuration = 24;

        private void Awake()
        {
            TimerID = Timer1ID;
        }

        protected override void Start()
        {
            base.Start();
            if (State == TimerState.NotRunning)
            {
                // Hours to seconds: 24 × 60 × 60 = 86400.
                StartTimer(HourDuration * 60f * 60f);
            }
        }

        protected override void OnStateChange(TimerState newState)
        {
            // Reads the field, so nothing is dispatched until some code has read OnFreeChestChange
            // and created the signal.
            if (_onFreeChestChange != null)
            {
                _onFreeChestChange.Dispatch();
            }
        }
    }
}
