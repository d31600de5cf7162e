/*
 * Builds timer objects for tests. BuildTimerManager gives one GameObject a TimeManager service and
 * a TimerManager subclass, joined by reflection. AddTimer adds a TimerController subclass,
 * optionally with its private timer ID set. Every object is built inactive and switched on only
 * after its fields are set, so Unity runs Awake and OnEnable with the links already in place.
 */
using System.Reflection;
using Assets.Scripts.Core;
using Assets.Scripts.Core.Timer;
using UnityEngine;

namespace GameTests.Timers
{
    // Builds what the start scene holds for timers: the TimerManager object whose hidden
    // _timerComponent points at the TimeManager service on the same object.
    internal static class TimerScene
    {
        /// <summary>
        /// Shares the view tests' reset, so timer tests start from the same blank engine.
        /// </summary>
        public static void FreshEngine()
        {
            GameTests.View.ViewHost.FreshEngine();
        }

        public static TimeManager BuildTimerManager<T>() where T : TimerManager
        {
            var go = new GameObject("TimerManager");
            go.SetActive(false);
            var service = go.AddComponent<TimeManager>();
            var manager = go.AddComponent<T>();
            // The field is looked up on the TimerManager base type, so this works for any subclass
            // T.
            typeof(TimerManager).GetField("_timerComponent", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(manager, service);
            go.SetActive(true);
            return service;
        }

        public static T AddTimer<T>(string name, string timerID = null) where T : TimerController
        {
            var go = new GameObject(name);
            go.SetActive(false);
            var timer = go.AddComponent<T>();
            // A null timerID leaves the component's own _timerID as it is.
            if (timerID != null)
            {
                typeof(TimerController).GetField("_timerID", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(timer, timerID);
            }
            go.SetActive(true);
            return timer;
        }
    }
}
