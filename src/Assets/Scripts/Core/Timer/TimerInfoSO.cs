/*
 * Serializable record of one timer: ID, Param, expiry ticks, duration in seconds, status flags.
 */
using UnityEngine;

namespace Assets.Scripts.Core.Timer
{
    [System.Serializable]
    public class TimerInfoSO
    {
        public string ID;
        public string Param;
        public long ExpireTicks;
        public float Duration;
        public bool IsExpired = false;
        public bool IsConsumed = false;
    }	
}
