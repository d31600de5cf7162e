/*
 * Runs startup as one coroutine begun in Start. It can first load a loader screen scene and find
 * its LoaderDisplay, then loads each enabled SceneLoadList entry additively, in order. Overall
 * progress is a fraction of the summed scene weights plus a separate backend weight. LoadAsync and
 * WaitForPlayfabInitialization add the running step's share to the completed total in
 * _currentPercentage and send the result to the display. Finally the run-in-background choice is
 * applied and the loader screen and this loader's own scene are unloaded.
 */
using Assets.Scripts.Playfab;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Assets.Scripts.Core.Loader
{
    public class GameLoader : MonoBehaviour
    {
        /// <summary>
        /// Applied once loading ends; while loading, running in the background is always forced on.
        /// </summary>
        [Header("Loading Settings")]
        public bool ApplicationRunInBackground;
        /// <summary>
        /// The thread priority for scene loads. Lower priorities have longer loading times,
        /// but require less resources. A typical situation would be to load first with normal priority
        /// while the first scene is set active, then use a low priority for surrounding levels.
        /// ThreadPriority.Low is the lowest possible value.
        /// </summary>
        public ThreadPriority LoadThreadPriority;
        /// <summary>
        /// The thread priority for scene unloads. Lower priorities have longer unload times,
        /// but require less resources. A typical situation would be to unload first with normal priority
        /// while loading new scenes, then use a low priority for unloading surrounding levels.
        /// ThreadPriority.Low is the lowest possible value.
        /// </summary>
        public ThreadPriority UnloadThreadPriority;

        /// <summary>
        /// When empty, no LoaderDisplay is found and progress is not shown.
        /// </summary>
        [Header("Scenes")]
        public string LoaderScreenName;
        /// <summary>
        /// Entries without a scene name or marked Disabled are skipped and add no completed
        /// progress, but their weights are still summed into the total.
        /// </summary>
        public List<SceneSetup> SceneLoadList;

        /// <summary>
        /// When set, the last list entry waits until the continue button is clicked.
        /// </summary>
        [Header("DelayLoad")]
        public bool DelayLoad;

        /// <summary>
        /// The most recently started load or unload; LoadAsync and UnloadAsync each keep their own
        /// copy and poll it until it is done.
        /// </summary>
        private AsyncOperation _operation;
        private LoaderDisplay _loaderDisplay;
        private bool _continueLoading;
        private int _sleepTimeout;
        /// <summary>
        /// Sum of all entry weights plus MultiplayerLoadPercentageWeight, used as the denominator
        /// for every progress fraction.
        /// </summary>
        private float _totalWeight;
        private float _currentWeight;
        /// <summary>
        /// Share of the total finished by completed steps.
        /// </summary>
        private float _currentPercentage;
        private Coroutine _loadScenesCoroutine;

        public bool UnloadSelf = true;
        /// <summary>
        /// Always counted in the total, but added to completed progress only when a backend wait
        /// actually happens.
        /// </summary>
        public float MultiplayerLoadPercentageWeight = 0.5f;

        private void Start()
        {
            // The screen is kept awake for the whole load.
            Application.runInBackground = true;
            _sleepTimeout = Screen.sleepTimeout;
            Screen.sleepTimeout = SleepTimeout.NeverSleep;
            
            _loadScenesCoroutine = StartCoroutine(LoadScenes());
        }

        private IEnumerator LoadScenes()
        {
            if (!string.IsNullOrEmpty(LoaderScreenName))
            {
                // No display has been found yet, so this load's progress is not shown.
                yield return StartCoroutine(LoadAsync(LoaderScreenName));
                Scene loaderScene = SceneManager.GetSceneByName(LoaderScreenName);
                SceneManager.SetActiveScene(loaderScene);

                // Keeps the first root object that has a LoaderDisplay; the field is overwritten
                // on each pass, so it ends null if none has one.
                GameObject[] objs = loaderScene.GetRootGameObjects();
                for (int i = 0; i < objs.Length; i++)
                {
                    _loaderDisplay = objs[i].GetComponent<LoaderDisplay>();
                    if (_loaderDisplay != null)
                    {
                        break;
                    }
                }

                if (_loaderDisplay != null && _loaderDisplay is DelayedLoaderDisplay)
                {
                    ((DelayedLoaderDisplay)_loaderDisplay).ContinueButtonGO.SetActive(false);
                }
            }

            _totalWeight = 0;
            _currentPercentage = 0;

            // Example: weights 1 and 2 with a backend weight of 0.5 give a total of 3.5.
            for (int i = 0; i < SceneLoadList.Count; i++)
            {
                SceneSetup sceneSetup = SceneLoadList[i];
                _totalWeight += sceneSetup.LoadPercentageWeight;
            }
            _totalWeight += MultiplayerLoadPercentageWeight;

            if (SceneLoadList != null)
            {
                for (int i = 0; i < SceneLoadList.Count; i++)
                {
                    // This check comes before the skip test, so the wait happens even when the
                    // last entry is disabled or unnamed.
                    if (DelayLoad && i == SceneLoadList.Count - 1)
                    {
                        if (_loaderDisplay != null && _loaderDisplay is DelayedLoaderDisplay)
                        {
                            DelayedLoaderDisplay delayedLoaderDisplay = (DelayedLoaderDisplay)_loaderDisplay;
                            delayedLoaderDisplay.ContinueButtonGO.SetActive(true);
                            // OnClickPlay removes this listener and sets _continueLoading, which
                            // ends the per-frame wait below.
                            delayedLoaderDisplay.ContinueButton.onClick.AddListener(OnClickPlay);
                            delayedLoaderDisplay.LoadPercentageGO.SetActive(false);

                            while (_continueLoading == false)
                            {
                                yield return null;
                            }
                        }
                    }

                    SceneSetup sceneSetup = SceneLoadList[i];
                    if (string.IsNullOrEmpty(sceneSetup.SceneName) || sceneSetup.Disabled)
                    {
                        continue;
                    }
                    else
                    {
                        if (sceneSetup.WaitForPlayfabInitialization)
                        {
                            // Waits only if the backend is still starting.
                            if (PlayfabManager.Instance.IsLoading)
                            {
                                _currentWeight = MultiplayerLoadPercentageWeight;
                                yield return StartCoroutine(WaitForPlayfabInitialization());
                                // With the example weights, a finished backend wait adds 0.5 / 3.5
                                // ≈ 0.14.
                                _currentPercentage += MultiplayerLoadPercentageWeight / _totalWeight;
                            }
                        }

                        _currentWeight = sceneSetup.LoadPercentageWeight;
                        yield return StartCoroutine(LoadAsync(sceneSetup.SceneName));
                        // After a scene of weight 1, completed progress grows by 1 / 3.5 ≈ 0.29.
                        _currentPercentage += SceneLoadList[i].LoadPercentageWeight / _totalWeight;

                        if (sceneSetup.SetActiveOnLoad)
                        {
                            SceneManager.SetActiveScene(SceneManager.GetSceneByName(sceneSetup.SceneName));
                        }

                        if (sceneSetup.UnloadAfterActivation)
                        {
                            // An awaited unload holds back the next entry; otherwise the unload
                            // runs alongside the following entries.
                            if (sceneSetup.WaitForUnloadToComplete)
                            {
                                yield return StartCoroutine(UnloadAsync(sceneSetup.SceneName));
                            }
                            else
                            {
                                StartCoroutine(UnloadAsync(sceneSetup.SceneName));
                            }
                        }
                    }
                }
            }

            Application.runInBackground = ApplicationRunInBackground;
            Screen.sleepTimeout = _sleepTimeout;

            if (!string.IsNullOrEmpty(LoaderScreenName))
            {
                SceneManager.UnloadSceneAsync(LoaderScreenName);
            }

            if (UnloadSelf)
            {
                // Unloads the scene holding this GameObject, which removes this loader too.
                SceneManager.UnloadSceneAsync(gameObject.scene);
            }
        }

        private void OnClickPlay()
        {
            DelayedLoaderDisplay delayedLoaderDisplay = (DelayedLoaderDisplay)_loaderDisplay;
            delayedLoaderDisplay.ContinueButton.onClick.RemoveListener(OnClickPlay);
            _continueLoading = true;
        }

        private IEnumerator LoadAsync(String sceneName, Action callback = null)
        {
            yield return null;
            StartLoadOperationAdditive(sceneName);
            AsyncOperation operation = _operation;
            float lastProgress = 0f;
            while (!operation.isDone)
            {
                yield return null;
                // Example: completed 0.29, scene weight 2 and operation progress 0.5 give 0.29 +
                // 0.5 × 2 / 3.5 ≈ 0.57.
                float weightedProgress = _currentPercentage + (operation.progress * (_currentWeight / _totalWeight));

                // Only changed values reach the display.
                if (!Mathf.Approximately(weightedProgress, lastProgress))
                {
                    OnProgressChange(weightedProgress, operation.isDone);
                    lastProgress = weightedProgress;
                }
            }

            if (callback != null)
            {
                callback();
            }
        }

        /// <summary>
        /// Works like LoadAsync for unloading, but sends no progress to the display.
        /// </summary>
        private IEnumerator UnloadAsync(String sceneName, Action callback = null)
        {
            yield return null;
            StartUnloadOperation(sceneName);
            AsyncOperation operation = _operation;
            float lastProgress = 0f;
            while (!operation.isDone)
            {
                yield return null;

                if (!Mathf.Approximately(operation.progress, lastProgress))
                {
                    lastProgress = operation.progress;
                }
            }

            if (callback != null)
            {
                callback();
            }
        }

        /// <summary>
        /// Scales backend progress by _currentWeight, which the caller sets to the backend weight
        /// first, and returns as soon as IsLoading is false.
        /// </summary>
        private IEnumerator WaitForPlayfabInitialization()
        {
            float lastProgress = 0f;
            while (PlayfabManager.Instance.IsLoading)
            {
                yield return null;
                float weightedProgress = _currentPercentage + (PlayfabManager.Instance.LoadingProgress * (_currentWeight / _totalWeight));

                if (!Mathf.Approximately(weightedProgress, lastProgress))
                {
                    OnProgressChange(weightedProgress, false);
                    lastProgress = weightedProgress;
                }
            }
        }

        private void StartLoadOperationAdditive(string sceneName)
        {
            StartLoadOperation(sceneName, LoadSceneMode.Additive);
        }

        private void StartLoadOperationSingle(string sceneName)
        {
            StartLoadOperation(sceneName, LoadSceneMode.Single);
        }

        private void StartLoadOperation(string sceneName, LoadSceneMode loadSceneMode)
        {
            // Set before every operation, so loads and unloads each run with their own configured
            // priority.
            Application.backgroundLoadingPriority = LoadThreadPriority;
            _operation = SceneManager.LoadSceneAsync(sceneName, loadSceneMode);
        }

        private void StartUnloadOperation(string sceneName)
        {
            Application.backgroundLoadingPriority = UnloadThreadPriority;
            _operation = SceneManager.UnloadSceneAsync(sceneName);
        }

        /// <summary>
        /// Does nothing when no LoaderDisplay was found.
        /// </summary>
        private void OnProgressChange(float progress, bool isDone)
        {
            if (_loaderDisplay != null)
            {
                _loaderDisplay.SetPercentage(progress);
            }
        }
    }
}
