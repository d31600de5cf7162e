/*
 * Tracks whether a web request succeeds and rechecks at start and whenever the app resumes. It
 * dispatches CHANGE_STATUS with the new value only when the value differs from the last one.
 * Instance points to whichever checker woke most recently.
 */
using System.Collections;
using strange.extensions.signal.impl;
using UnityEngine;

namespace Assets.External_Assets.Utils
{
    public class InternetChecker : MonoBehaviour
    {
        public static InternetChecker Instance;
        public bool IsInternetAvailable;
        public bool FirstCheckingInProgress;

        public Signal<bool> CHANGE_STATUS = new Signal<bool>();

        void Awake()
        {
            Instance = this;
        }

        void Start()
        {
            FirstCheckingInProgress = true;
            CheckConnection();
        }

        public void CheckConnection()
        {
            StartCoroutine(CheckInternetConnection());
        }

        IEnumerator CheckInternetConnection()
        {
            // Any request error counts as offline, and the status starts false, so the first
            // successful check dispatches true.
            WWW www = new WWW("http://google.com");
            yield return www;
            FirstCheckingInProgress = false;
            bool lastValue = IsInternetAvailable;

            IsInternetAvailable = www.error == null;

            if (lastValue != IsInternetAvailable)
            {
                CHANGE_STATUS.Dispatch(IsInternetAvailable);
            }

        }

        private void OnApplicationPause(bool pauseStatus)
        {
            if (pauseStatus == false)
            {
                CheckConnection();
            }
        }
    }
}
