/*
 * Holds the callbacks registered for one timer id and calls them in order of registration when
 * that timer expires. Duplicates are rejected by delegate equality, so a handler added twice runs
 * once.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.External_Assets.Utils.time.timeManager
{
    class ExpiredCallback
    {
        private readonly List<Action<TimerInfoVO>> m_UniqueActions;

        public ExpiredCallback()
        {
            m_UniqueActions = new List<Action<TimerInfoVO>>();
        }

        public void AddAction(Action<TimerInfoVO> action)
        {
            if (m_UniqueActions.IndexOf(action) == -1)
            {
                m_UniqueActions.Add(action);
            }
        }

        public void RemoveAction(Action<TimerInfoVO> action)
        {
            if (m_UniqueActions.IndexOf(action) != -1)
            {
                m_UniqueActions.Remove(action);
            }
        }

        /// <summary>
        /// Every callback receives the same TimerInfoVO object, so changes one makes to it are seen
        /// by the later ones.
        /// </summary>
        public void Execute(TimerInfoVO timeiInfoVo)
        {
            for (int i = 0; i < m_UniqueActions.Count; i++)
            {
                Action<TimerInfoVO> action = m_UniqueActions[i];
                action(timeiInfoVo);
            }
        }
    }
}
