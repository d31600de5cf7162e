/*
 * Static access to one shared TimeoutEngine. Reading XUpdateFunction creates the engine on first
 * use and returns its Update for the frame loop to call. It must therefore be read before Add or
 * Remove, which use the engine directly.
 */
using System;
using System.Collections.Generic;

namespace Assets.External_Assets.Utils.time.timeoutManager
{
    public class TimeoutSingleton
    {
        private static TimeoutEngine m_TimeoutEngine;

        public static Action XUpdateFunction
        {
            get
            {
                if (m_TimeoutEngine == null)
                {
                    m_TimeoutEngine = new TimeoutEngine();
                }

                return m_TimeoutEngine.Update;
            }
        }

        public static TimeoutElement Add(float delay, Action callBack, int repeatTimes = 0)
        {
            return m_TimeoutEngine.Add(delay, callBack, repeatTimes);
        }

        public static void Remove(TimeoutElement timeoutElement)
        {
            m_TimeoutEngine.Remove(timeoutElement);
        }
    }
}
