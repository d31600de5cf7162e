/*
 * Loads a chain of scenes additively at startup while a loader scene shows weighted progress, then
 * holds the final scene back until the player presses continue. Start begins Load, which runs
 * LoadScenes, LoadLastScene, a wait on _continueLoading and FinishLoading in that order. Every
 * load goes through the single _operation field, so each new load replaces the one being tracked;
 * unloads are tracked on their own. Each scene's share of the bar is its LoadPercentageWeight divided by the sum of
 * all weights. At the end the loader restores runInBackground, opens FirstScreen and unloads the
 * loader scene and its own scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Assets.Scripts.Core.Loader {
    public class DelayedGameLoader : MonoBehaviour {
        [Header( "Loading Settings" )]
        public string FirstScreen;
        /// <summary>
        /// Written back to Application.runInBackground only after loading finishes; during loading
        /// that setting is forced on.
        /// </summary>
        public bool ApplicationRunInBackground;
        public ThreadPriority LoadThreadPriority;
        public ThreadPriority UnloadThreadPriority;

        [Header( "Scenes" )]
        public string LoaderScreenName;
        public List<SceneSetup> SceneLoadList;
        public SceneSetup LastSceneSetup;

        /// <summary>
        /// Set in Start to the latest instance; nothing here ever clears it.
        /// </summary>
        private static DelayedGameLoader _instance;
        public static DelayedGameLoader Instance {
            get { return _instance; }
        }

        public bool UnloadSelf = true;

        private AsyncOperation _operation;
        private AsyncOperation _unloadOperation;
        private int _sleepTimeout;
        private DelayedLoaderDisplay _loaderDisplay;

        /// <summary>
        /// Set by OnClick, or by LoadLastScene when there is no loader display; Load polls it every
        /// frame before FinishLoading runs.
        /// </summary>
        private bool _continueLoading;

        /// <summary>
        /// _totalWeight is the sum of all scene weights, _currentWeight is the weight of the scene
        /// now loading, and _currentPercentage is the fraction, from 0 to 1, already completed.
        /// </summary>
        private float _totalWeight;
        private float _currentWeight;
        private float _currentPercentage;

        void Start() {
            _instance = this;
            Application.runInBackground = true;

            // Keeps the device from sleeping during a long load.
            _sleepTimeout = Screen.sleepTimeout;
            Screen.sleepTimeout = SleepTimeout.NeverSleep;

            StartCoroutine( Load() );
        }

        IEnumerator Load() {
            // First thing we need to do here is load all
            // the needed scenes before our last one
            yield return StartCoroutine( LoadScenes() );
            // Then load the second to last one
            yield return StartCoroutine( LoadLastScene() );
            // Once that's done, we wait for user input before finishing the loading cycle
            while( !this._continueLoading ) {
                yield return null;
            }

            yield return StartCoroutine( FinishLoading() );
        }

        IEnumerator LoadScenes() {
            if( !string.IsNullOrEmpty( LoaderScreenName ) ) {
                // The loader scene loads first and becomes the active scene, so the display it
                // carries can report progress for the scenes that follow.
                yield return StartCoroutine( LoadAsync( LoaderScreenName ) );

                Scene loaderScene = SceneManager.GetSceneByName( LoaderScreenName );
                SceneManager.SetActiveScene( loaderScene );
                GameObject[] roots = loaderScene.GetRootGameObjects();
                for( int i = 0; i < roots.Length; i++ ) {
                    // Only root objects are searched; a DelayedLoaderDisplay on a child object is
                    // not found, and progress then goes unshown.
                    _loaderDisplay = roots[i].GetComponent<DelayedLoaderDisplay>();
                    if( _loaderDisplay != null ) {
                        break;
                    }
                }

                // Hide last loader button
                if( _loaderDisplay != null ) {
                    // Stays hidden until LoadLastScene shows it again once the last scene is
                    // ready.
                    _loaderDisplay.ContinueButtonGO.SetActive( false );
                }
            }

            // Calculate total weight
            this._totalWeight = 0f;
            this._currentPercentage = 0f;
            for( int i = 0; i < this.SceneLoadList.Count; i++ ) {
                SceneSetup sceneSetup = this.SceneLoadList[i];
                this._totalWeight += sceneSetup.LoadPercentageWeight;
            }
            // Example: two listed scenes weighing 1 each plus a last scene weighing 2 give a total
            // of 4, so each listed scene fills a quarter of the bar and the last scene fills half.
            this._totalWeight += this.LastSceneSetup.LoadPercentageWeight;

            if( this.SceneLoadList != null ) {
                for( int i = 0; i < this.SceneLoadList.Count; i++ ) {
                    SceneSetup sceneSetup = this.SceneLoadList[i];
                    if( string.IsNullOrEmpty( sceneSetup.SceneName ) || sceneSetup.Disabled ) {
                        continue;
                    }

                    // LoadAsync reads _currentWeight to scale this scene's progress into its share
                    // of the bar.
                    this._currentWeight = sceneSetup.LoadPercentageWeight;

                    yield return StartCoroutine( LoadAsync( sceneSetup.SceneName, allowSceneActivation: true ) );

                    // Added only after the load completes, so the next scene's progress starts
                    // from the end of this scene's full share.
                    this._currentPercentage += this.SceneLoadList[i].LoadPercentageWeight / this._totalWeight;

                    if( sceneSetup.SetActiveOnLoad ) {
                        SceneManager.SetActiveScene( SceneManager.GetSceneByName( sceneSetup.SceneName ) );
                    }
                    if( sceneSetup.UnloadAfterActivation ) {
                        // Waiting holds back the next load until the unload completes; otherwise
                        // the unload runs alongside it.
                        if( sceneSetup.WaitForUnloadToComplete ) {
                            yield return StartCoroutine( UnloadAsync( sceneSetup.SceneName ) );
                        } else {
                            StartCoroutine( UnloadAsync( sceneSetup.SceneName ) );
                        }
                    }
                }
            }

            yield break;
        }

        IEnumerator LoadLastScene() {
            this._currentWeight = this.LastSceneSetup.LoadPercentageWeight;

            // Wait one frame before starting loading operations to avoid
            // the last scene from not properly notifying the HUD
            yield return null;
            // With activation held back, Unity stops this operation's progress at 0.9 and isDone
            // stays false, which is why the loop below waits for progress to pass 0.89 instead of
            // waiting for isDone.
            StartLoadOperationAdditive( this.LastSceneSetup.SceneName, allowSceneActivation: false );

            float lastProgress = 0f;
            while( this._operation.progress < 0.89 ) {
                yield return null;

                // This is the same formula as in LoadAsync: in the earlier example, 0.5 already
                // completed plus progress 0.5 times 2/4 shows 0.75.
                float weightedProgress = this._currentPercentage + (this._operation.progress * ( this._currentWeight / this._totalWeight ));
                if( !Mathf.Approximately( weightedProgress, lastProgress ) ) {
                    OnProgressChange( weightedProgress, this._operation.isDone );
                    lastProgress = weightedProgress;
                }
            }

            // Sets the display to full, since progress on a held-back operation never reaches 1.
            OnProgressChange( 1f, this._operation.isDone );
            if( this._loaderDisplay != null ) {
                this._loaderDisplay.ContinueButtonGO.SetActive( true );
                // Load waits here until the player presses this button, which runs OnClick.
                this._loaderDisplay.ContinueButton.onClick.AddListener( this.OnClick );
                this._loaderDisplay.LoadPercentageGO.SetActive( false );
            } else {
                this._operation.allowSceneActivation = true;
                this._continueLoading = true;
            }

            this._currentPercentage += this.LastSceneSetup.LoadPercentageWeight / this._totalWeight;
        }

        void OnClick() {
            // Removed first, so the handler runs only once.
            this._loaderDisplay.ContinueButton.onClick.RemoveListener( this.OnClick );

            // Lets the held-back last scene activate; FinishLoading waits for that through isDone.
            this._operation.allowSceneActivation = true;
            this._continueLoading = true;
        }

        IEnumerator FinishLoading() {
            while( !this._operation.isDone ) {
                yield return null;
            }

            // Finish up by enabling objects
            if( this.LastSceneSetup.SetActiveOnLoad ) {
                SceneManager.SetActiveScene( SceneManager.GetSceneByName( this.LastSceneSetup.SceneName ) );
            }
            if( this.LastSceneSetup.UnloadAfterActivation ) {
                if( this.LastSceneSetup.WaitForUnloadToComplete ) {
                    yield return this.StartCoroutine( UnloadAsync( this.LastSceneSetup.SceneName ) );
                } else {
                    this.StartCoroutine( UnloadAsync( this.LastSceneSetup.SceneName ) );
                }
            }

            // Navigate to the first screen
            if( !string.IsNullOrEmpty( this.FirstScreen ) ) {
                // Runs only after the last scene has finished activating.
                Game.ScreenMgr.ChangeScreen( this.FirstScreen );
            }

            // Give back the flag state to the game
            Application.runInBackground = this.ApplicationRunInBackground;
            Screen.sleepTimeout = this._sleepTimeout;

            // Unload the loader scene and ourselves
            if( !string.IsNullOrEmpty( this.LoaderScreenName ) ) {
                SceneManager.UnloadSceneAsync( this.LoaderScreenName );
            }
            if( this.UnloadSelf ) {
                // Unloads the scene that holds this component, which ends this object along with
                // the rest of that scene.
                SceneManager.UnloadSceneAsync( this.gameObject.scene );
            }

            yield break;
        }

        /// <summary>
        /// Progress goes to the display only when it moves, as judged by Mathf.Approximately;
        /// callback, if given, runs after the operation completes.
        /// </summary>
        IEnumerator LoadAsync( string sceneName, System.Action callback = null, bool allowSceneActivation = true ) {
            // Wait a frame to avoid clutter of operations in between
            yield return null;

            StartLoadOperationAdditive( sceneName, allowSceneActivation );
            float lastProgress = 0f;
            while( !this._operation.isDone ) {
                yield return null;
                // Example: with 0.25 already completed and a current weight of 1 out of 4,
                // progress 0.5 shows 0.25 + 0.5 × 0.25 = 0.375.
                float weightedProgress = this._currentPercentage + (this._operation.progress * ( this._currentWeight / this._totalWeight ));
                if( !Mathf.Approximately( weightedProgress, lastProgress ) ) {
                    OnProgressChange( weightedProgress, this._operation.isDone );
                    lastProgress = weightedProgress;
                }
            }

            if( callback != null ) {
                callback();
            }
        }

        IEnumerator UnloadAsync( string sceneName, System.Action callback = null ) {
            // Wait a frame to avoid clutter of operations in between
            yield return null;

            StartUnloadOperation( sceneName );
            AsyncOperation operation = this._unloadOperation;
            float lastProgress = 0f;
            while( !operation.isDone ) {
                yield return null;
                if( !Mathf.Approximately( operation.progress, lastProgress ) ) {
                    lastProgress = operation.progress;
                }
            }

            if( callback != null ) {
                callback();
            }
        }

        /// <summary>
        /// Every load here is additive, so scenes pile up next to the loader scene and this
        /// object's own scene until they are unloaded.
        /// </summary>
        void StartLoadOperationAdditive( string sceneName, bool allowSceneActivation = true ) {
            this.StartLoadOperation( sceneName, LoadSceneMode.Additive, allowSceneActivation );
        }

        void StartLoadOperationSingle( string sceneName, bool allowSceneActivation = true ) {
            this.StartLoadOperation( sceneName, LoadSceneMode.Single, allowSceneActivation );
        }

        void StartLoadOperation( string sceneName, LoadSceneMode loadSceneMode, bool allowSceneActivation = true ) {
            // Sets the global Application.backgroundLoadingPriority, which stays in effect until
            // the next load or unload sets it again.
            Application.backgroundLoadingPriority = this.LoadThreadPriority;
            this._operation = SceneManager.LoadSceneAsync( sceneName, loadSceneMode );
            this._operation.allowSceneActivation = allowSceneActivation;
        }

        void StartUnloadOperation( string sceneName ) {
            Application.backgroundLoadingPriority = this.UnloadThreadPriority;
            this._unloadOperation = SceneManager.UnloadSceneAsync( sceneName );
        }

        void OnProgressChange( float progress, bool isDone ) {
            if( this._loaderDisplay != null ) {
                this._loaderDisplay.SetPercentage( progress );
            }
        }
    }
}
