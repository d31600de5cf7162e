/*
 * Holds a list of timer callbacks without duplicates and, when Execute runs, calls each of them
 * with the given timer in the order they were added.
 */
using System;
using System.Collections.Generic;

namespace Assets.Scripts.Core.Timer
{
    internal class ExpiredCallback
    {
        private readonly List<Action<TimerInfoSO>> _uniqueActions;

        public ExpiredCallback()
        {
            _uniqueActions = new List<Action<TimerInfoSO>>();
        }

        public void AddAction(Action<TimerInfoSO> action)
        {
            // Delegates compare equal when they have the same target and method, so adding the
            // same handler twice keeps a single entry.
            if (_uniqueActions.IndexOf(action) == -1)
            {
                _uniqueActions.Add(action);
            }
        }

        public void RemoveAction(Action<TimerInfoSO> action)
        {
            if (_uniqueActions.IndexOf(action) != -1)
            {
                _uniqueActions.Remove(action);
            }
        }

        public void Execute(TimerInfoSO timeInfoSO)
        {
            // Count is read on every pass, so an action that adds to the list during Execute is
            // also called in the same run.
            for (int i = 0; i < _uniqueActions.Count; i++)
            {
                var action = _uniqueActions[i];
                action(timeInfoSO);
            }
        }
    }
}
