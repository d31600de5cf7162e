/*
 * Lazily created global hub that runs callbacks either every frame or at a fixed interval;
 * CoreUpdate must be called from the frame loop to drive both. Per-frame callbacks are chained
 * into one multicast delegate. Interval callbacks are scheduled on a private TimeoutEngine with
 * Int32.MaxValue repeats. One dictionary records every registered delegate, with a null value
 * marking the per-frame kind.
 */
using System;
using System.Collections.Generic;
using Assets.External_Assets.Utils.time.timeoutManager;

namespace Assets.External_Assets.Utils.time
{
    public class UpdateSingleton
    {
        private TimeoutEngine m_TimeoutEngine;
        private Action m_Update;
        private readonly Dictionary<Action, TimeoutElement> m_UniqueActions;
        
        static UpdateSingleton m_Instance;

        public UpdateSingleton()
        {
            m_UniqueActions = new Dictionary<Action, TimeoutElement>();
            m_TimeoutEngine = new TimeoutEngine();
        }

        public static UpdateSingleton Instance
        {
            get
            {
                if (m_Instance == null)
                {
                    m_Instance = new UpdateSingleton();
                }

                return m_Instance;
            }
        }

        /// <summary>
        /// Runs function every time seconds. A delegate already registered in either mode is
        /// ignored, so the first registration wins.
        /// </summary>
        public void Add(Action function, float time)
        {
            if (m_UniqueActions.ContainsKey(function) == false)
            {
                m_UniqueActions[function] = m_TimeoutEngine.Add(time, function, Int32.MaxValue);
            }
        }

        public void Add(Action function)
        {
            if (m_UniqueActions.ContainsKey(function) == false)
            {
                m_Update += function;
                m_UniqueActions[function] = null;
            }
        }
        /// <summary>
        /// Looks up which mode the delegate was registered in and undoes it the matching way;
        /// unknown delegates are ignored.
        /// </summary>
        public void Remove(Action function)
        {
            if (m_UniqueActions.ContainsKey(function))
            {
                TimeoutElement element = m_UniqueActions[function];
                if (element == null)
                {
                    m_Update -= function;
                }
                else
                {
                    m_TimeoutEngine.Remove(element);
                }

                m_UniqueActions.Remove(function);
            }
        }

        /// <summary>
        /// Per-frame callbacks run before interval callbacks in each call.
        /// </summary>
        public void CoreUpdate()
        {
            if (m_Update != null)
            {
                m_Update();
            }
            
            m_TimeoutEngine.Update();
        }
    }
}
