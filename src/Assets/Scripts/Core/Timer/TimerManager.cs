/*
 * Singleton that, in Awake, casts a serialized component to ITimerManager and exposes it as tm. tm
 * stays null before Awake, and a component that does not implement the interface makes the cast
 * throw.
 */
using UnityEngine;

namespace Assets.Scripts.Core.Timer
{
    public class TimerManager : Singleton<TimerManager>
    {
        [SerializeField]
        [HideInInspector]
        private MonoBehaviour _timerComponent;


        private ITimerManager _tm;
        public ITimerManager tm
        {
            get
            {
                return _tm;
            }
        }

        protected TimerManager()
        {
        }

        protected override void Awake()
        {
            InitializeTimer();

            base.Awake();
        }

        protected void InitializeTimer()
        {
            _tm = (ITimerManager)_timerComponent;
        }
    }
}
