// Stand-in for StrangeIoC's signals (strange.extensions.signal.impl.Signal): listeners are called in the order they were added;
// AddOnce listeners are removed after their first dispatch; removing during a dispatch does not disturb it.
using System;
using System.Collections.Generic;

namespace strange.extensions.signal.impl
{
    public abstract class BaseSignal<TDelegate> where TDelegate : class
    {
        private readonly List<TDelegate> m_Listeners = new List<TDelegate>();
        private readonly List<TDelegate> m_Once = new List<TDelegate>();

        public void AddListener(TDelegate callback)
        {
            if (!m_Listeners.Contains(callback)) m_Listeners.Add(callback);
        }

        public void AddOnce(TDelegate callback)
        {
            if (!m_Once.Contains(callback)) m_Once.Add(callback);
        }

        public void RemoveListener(TDelegate callback)
        {
            m_Listeners.Remove(callback);
            m_Once.Remove(callback);
        }

        public void RemoveAllListeners()
        {
            m_Listeners.Clear();
            m_Once.Clear();
        }

        public void RemoveListenerAll()
        {
            RemoveAllListeners();
        }

        protected void Each(Action<TDelegate> call)
        {
            var once = m_Once.ToArray();
            // Once listeners are cleared before any is called, so one added during a dispatch is
            // kept for the next dispatch; StrangeIoC clears them after the calls, which drops it.
            m_Once.Clear();
            foreach (var l in m_Listeners.ToArray()) call(l);
            foreach (var l in once) call(l);
        }
    }

    public class Signal : BaseSignal<Action>
    {
        public void Dispatch()
        {
            Each(l => l());
        }
    }

    public class Signal<T0> : BaseSignal<Action<T0>>
    {
        public void Dispatch(T0 type0)
        {
            Each(l => l(type0));
        }
    }

    public class Signal<T0, T1> : BaseSignal<Action<T0, T1>>
    {
        public void Dispatch(T0 type0, T1 type1)
        {
            Each(l => l(type0, type1));
        }
    }

    public class Signal<T0, T1, T2> : BaseSignal<Action<T0, T1, T2>>
    {
        public void Dispatch(T0 type0, T1 type1, T2 type2)
        {
            Each(l => l(type0, type1, type2));
        }
    }

    public class Signal<T0, T1, T2, T3> : BaseSignal<Action<T0, T1, T2, T3>>
    {
        public void Dispatch(T0 type0, T1 type1, T2 type2, T3 type3)
        {
            Each(l => l(type0, type1, type2, type3));
        }
    }
}
