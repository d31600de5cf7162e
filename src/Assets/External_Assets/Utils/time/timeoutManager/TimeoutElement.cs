/*
 * Pooled record of one scheduled callback in TimeoutEngine; Clean resets every field, with
 * _ExecuteTime set to -1, so a reused element carries nothing from its previous use.
 */
using System;
using Assets.External_Assets.Utils.pool.basic;
using UnityEngine;

namespace Assets.External_Assets.Utils.time.timeoutManager
{
    public class TimeoutElement : PoolableItem
    {
        public Action _CallBack;
        public float _Delay;
        /// <summary>
        /// Number of further runs left after the next one.
        /// </summary>
        public int _RepeatTimes;
        public float _ExecuteTime;

        public override void Clean()
        {
            _Delay = 0;
            _RepeatTimes = 0;
            _ExecuteTime = -1;
            _CallBack = null;
        }
    }
}
