/*
 * Schedules callbacks against Unity's Time.time, keeping pooled TimeoutElement records in a list
 * sorted by execution time so Update can stop at the first one not yet due. Repeating callbacks
 * are not rescheduled during the scan. Instead, Update queues a TimeoutInit and, after the due
 * elements are removed, inserts the same element again with a new time. Update must be
 * called every frame for anything to run.
 */
using System;
using System.Collections.Generic;
using Assets.External_Assets.Utils.pool.basic;
using UnityEngine;

namespace Assets.External_Assets.Utils.time.timeoutManager
{
    public class TimeoutEngine
    {
        private PoolFactory<TimeoutElement> m_PoolTimeElement;
        private List<TimeoutInit> m_WaitForInit;
        private List<TimeoutElement> m_sortedList;

        public TimeoutEngine()
        {
            m_PoolTimeElement = new PoolFactory<TimeoutElement>(40, 20);
            m_WaitForInit = new List<TimeoutInit>();
            m_sortedList = new List<TimeoutElement>();
        }

        public TimeoutElement Add(float delay, Action callBack, int repeatTimes = 0)
        {
            TimeoutElement newTimerElement = m_PoolTimeElement.GetInstance();
            newTimerElement._ExecuteTime = delay + Time.time;
            newTimerElement._Delay = delay;
            newTimerElement._RepeatTimes = repeatTimes;
            newTimerElement._CallBack = callBack;

            AddSortedLinked(newTimerElement);
            return newTimerElement;
        }

        public void Remove(TimeoutElement timeoutElement)
        {
            if (m_sortedList.Remove(timeoutElement))
            {
                m_PoolTimeElement.SetToPool(timeoutElement);
            }
        }

        /// <summary>
        /// Inserts before the first element whose time is greater or equal, so an equal time goes
        /// ahead of older entries: times 1, 3, 5 with a new 3 become 1, new 3, old 3, 5. The
        /// last-index branch appends when every element is earlier.
        /// </summary>
        private void AddSortedLinked(TimeoutElement timeoutElemenet)
        {
            if (m_sortedList.Count == 0)
            {
                m_sortedList.Add(timeoutElemenet);
            }
            else
            {
                for (int i = m_sortedList.Count, j = 0; j < i; j++)
                {
                    TimeoutElement sortElement = m_sortedList[j];
                    if (sortElement._ExecuteTime >= timeoutElemenet._ExecuteTime)
                    {
                        m_sortedList.Insert(j, timeoutElemenet);
                        break;
                    }
                    else if (j == i - 1)
                    {
                        m_sortedList.Add(timeoutElemenet);
                    }
                }
            }
            
        }

        public void Update()
        {
            int indexCall = -1;
            for (int i = 0; i < m_sortedList.Count; i++)
            {
                TimeoutElement timeoutElemenet = m_sortedList[i];
                // An element is due only when its time is strictly earlier than Time.time. Because
                // the list is sorted, the first element not due ends the scan, so the due ones
                // always form a prefix.
                if (timeoutElemenet._ExecuteTime < Time.time)
                {
                    // With repeatTimes 2 a callback runs three times: the count drops to 1 and
                    // then 0 with a re-add each time, and at 0 no copy is queued.
                    bool repeat = timeoutElemenet._RepeatTimes > 0;
                    if (repeat)
                    {
                        timeoutElemenet._RepeatTimes--;
                        
                        
                        TimeoutInit timeoutInit = new TimeoutInit();
                        timeoutInit._RepeatTimes = timeoutElemenet._RepeatTimes;
                        timeoutInit._Delay = timeoutElemenet._Delay;
                        timeoutInit._CallBack = timeoutElemenet._CallBack;
                        timeoutInit._Element = timeoutElemenet;
                        m_WaitForInit.Add(timeoutInit);
                    }

                    // Records the last due index so the prefix 0..indexCall is removed in one
                    // RemoveRange after the loop.
                    indexCall = i;
                    timeoutElemenet._CallBack();
                    if (!repeat)
                    {
                        m_PoolTimeElement.SetToPool(timeoutElemenet);
                    }
                }
                else
                {
                    break;
                }

            }
            if (indexCall != -1)
            {
                m_sortedList.RemoveRange(0, indexCall+1);
            }

            // Re-adding happens only after RemoveRange, since inserting into the list during the
            // scan would shift indices and make RemoveRange drop the wrong elements. Each repeat
            // is scheduled _Delay after the current Time.time, not after its previous due time.
            if (m_WaitForInit.Count > 0)
            {
                for (int i = 0; i < m_WaitForInit.Count; i++)
                {
                    TimeoutElement element = m_WaitForInit[i]._Element;
                    element._ExecuteTime = m_WaitForInit[i]._Delay + Time.time;
                    AddSortedLinked(element);
                }
                m_WaitForInit.Clear();
            }

        }

        public void ShowSort()
        {
            for (int i = 0; i < m_sortedList.Count; i++)
            {
                TimeoutElement timeoutElemenet = m_sortedList[i];
            }
        }

        /// <summary>
        /// Returns every scheduled element to the pool and empties the schedule.
        /// </summary>
        public void Clear()
        {
            for (int i = 0; i < m_sortedList.Count; i++)
            {
                TimeoutElement timeoutElemenet = m_sortedList[i];
                m_PoolTimeElement.SetToPool(timeoutElemenet);
            }
            m_sortedList.Clear();
        }
    }

    /// <summary>
    /// Record of a repeating element queued for re-insertion after the due elements are removed
    /// in the same Update.
    /// </summary>
    class TimeoutInit
    {
        public Action _CallBack;
        public float _Delay;
        public int _RepeatTimes;
        public TimeoutElement _Element;
    }
}
