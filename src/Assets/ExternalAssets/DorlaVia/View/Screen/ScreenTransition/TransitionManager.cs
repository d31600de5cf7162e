using System;
using System.Collections;
using System.Collections.Generic;
using Assets.ExternalAssets.DorlaVia.EditorUtils.EditorAtributes;
using Assets.ExternalAssets.DorlaVia.View.Screen.ScreenTransition.transitions.Cube;
using Assets.Scripts.Core;
using UnityEngine;

namespace Assets.ExternalAssets.DorlaVia.View.Screen.ScreenTransition
{
    public class TransitionManager : Singleton<TransitionManager>
    {
        /// <summary>
        /// Should be enabled if Time.scale will be 0.
        /// </summary>
        public bool UseUnscaledDeltaTime;

        public float DeltaTime
        {
            get
            {
                return UseUnscaledDeltaTime ? Time.unscaledDeltaTime : Time.deltaTime;
            }
        }

		/// <summary>
		/// Screenshot of the old screen
		/// </summary>
		[DisableInInspector]
        public Texture2D Texture1;

		/// <summary>
		/// Screenshot of the new screen
		/// </summary>
		[DisableInInspector]
        public Texture2D Texture2;

		/// <summary>
		/// This transition is used when no transition preset is registered for the screens in TransitionPresets
		/// </summary>
		public AScreenTransition DefaultTransition;

		/// <summary>
		/// This TransitionParams object is used when no transition preset is registered for the screens in TransitionPresets
		/// </summary>
		public TransitionParams DefaultTransitionParams;

		/// <summary>
		/// All registered transition presets
		/// </summary>
		public TransitionPreset[] TransitionPresets;

		AScreenTransition _currentTransition;
		TransitionParams _currentTransitionParams;

		[SerializeField]
		GameObject _transitionsContainer;

		public GameObject TransitionsContainer
		{
			get { return _transitionsContainer; }
			private set { _transitionsContainer = value; }
		}

		/// <summary>
		///	A camera for the transition overlay
		/// </summary>
		public Camera TransitionCamera;

		readonly Vector3 _defaultPosition = new Vector3(0, 0, -100f);

		protected override void Initialize()
		{
			base.Initialize();

			// get or create container with transition camera
			if (_transitionsContainer == null)
			{
				_transitionsContainer = new GameObject("Transitions Container");
				_transitionsContainer.transform.SetParent(transform);
			}

			TransitionCamera = _transitionsContainer.GetComponent<Camera>();

			if (TransitionCamera == null)
			{
				TransitionCamera = _transitionsContainer.gameObject.AddComponent<Camera>();
			}

			TransitionCamera.tag = "Transition";

			transform.position = _defaultPosition;
			Active = false;
		}

		void Start()
		{
			// create a list with all transitions that are used by the manager
			var transitions = new List<AScreenTransition>(5);

			if (DefaultTransition != null)
			{
				transitions.Add(DefaultTransition);
			}

			if (TransitionPresets != null)
			{
				for (int i = 0; i < TransitionPresets.Length; i++)
				{
					var transition = TransitionPresets[i].Transition;
					if(transitions.IndexOf(transition) == -1)
					{
						transitions.Add(transition);
					}
				}
			}

			// initialize all transitions
			for (int i = 0; i < transitions.Count; i++)
			{
				var transition = transitions[i];
				transition.Initialize(this);
			}
		}

		private void ResetCamera()
		{
			TransitionCamera.orthographic = true;
			TransitionCamera.orthographicSize = 3.6f;
			TransitionCamera.nearClipPlane = -1.0f;
			TransitionCamera.farClipPlane = 30f;
			TransitionCamera.clearFlags = CameraClearFlags.Nothing;
		}

		/// <summary>
		/// Screens need to call this method before it is hidden as part of the preparation for a transition between screens.
		/// This renders the screen in its last state and creates a screenshot in a texture that will be used in the transition animation.
		/// Typically, this is called before the actual screen fade out transition starts, i.e. when a screen is closed.
		/// </summary>
		/// <param name="screenCamera"></param>
		/// <returns></returns>
		public IEnumerator OnOldScreenClosing(Camera screenCamera)
		{
			//render screen to texture for transition effect, specify camera manually to support UI cameras
			if (_currentTransition != null && _currentTransition.UsesScreenShot1 && screenCamera != null)
			{
				yield return GetTexture1(screenCamera);
				_currentTransition.ScreenShot1 = Texture1;
			}
		}

		/// <summary>
		/// Screens need to call this method after it is shown as part of the preparation for a transition between screens.
		/// This renders the screen in its new state and creates a screenshot in a texture that will be used in the transition animation.
		/// </summary>
		/// <param name="screenCamera"></param>
		/// <returns></returns>
		public IEnumerator OnNewScreenLoaded(Camera screenCamera)
		{        
			if (_currentTransition != null && _currentTransition.UsesScreenShot2)
			{
				yield return GetTexture2(screenCamera);
				_currentTransition.ScreenShot2 = Texture2;
			}
		}

		/// <summary>
		/// Screens need to call this method with the class names of the screens, so that the transition manager can attempt to find
		/// a match in the list of registered transition presets.
		/// </summary>
		/// <param name="oldScreen"></param>
		/// <param name="newScreen"></param>
		public void PrepareTransition(string oldScreen, string newScreen)
		{
			AScreenTransition transition;
			TransitionParams transitionParams;
			if (!GetTransition(oldScreen, newScreen, out transition, out transitionParams))
			{
				transition = DefaultTransition;
				transitionParams = DefaultTransitionParams;
			}

			_currentTransition = transition;
			_currentTransitionParams = transitionParams;
		}

		/// <summary>
		/// This is called in between closing the old screen and opening the new screen.
		/// </summary>
		public void EnableTransitionOverlay()
		{
			if(_currentTransition == null)
			{
				return;
			}

			if(!Active)
			{
				Active = true;
			}

			// Tell the transition to activate
			_currentTransition.ShowScreenOverlay(_currentTransitionParams);
		}

		/// <summary>
		/// This is called before opening the new screen and allows for the actual code-driven transition animation of out old screen and into the new screen.
		/// </summary>
		/// <returns></returns>
		public IEnumerator Animate(bool deactivateOnComplete = true)
		{
			if(_currentTransition == null)
			{
				yield break;
			}

			yield return StartCoroutine(_currentTransition.StartTransition(_currentTransitionParams));
			
			if (deactivateOnComplete)
				Active = false; 
		}

		public bool Active
		{
			get { return _transitionsContainer.activeSelf; }
			set { _transitionsContainer.SetActive(value); }
		}

		private bool GetTransition(string oldScreen, string newScreen, out AScreenTransition transition, out TransitionParams transitionParams)
		{
			if (TransitionPresets != null)
			{
				for (int i = 0; i < TransitionPresets.Length; i++)
				{
					var transitionPreset = TransitionPresets[i];
					if (transitionPreset.FromScreen == oldScreen && transitionPreset.ToScreen == newScreen)
					{
						transition = transitionPreset.Transition;
						transitionParams = transitionPreset.TransitionParams;
						return true;
					} else if (transitionPreset.UseReverseTransition && transitionPreset.FromScreen == newScreen && transitionPreset.ToScreen == oldScreen)
					{
						transition = transitionPreset.Transition;
						transitionParams = transitionPreset.ReverseTransitionParams;
						return true;
					}
				}
			}

			transition = null;
			transitionParams = null;
			return false;
		}

		IEnumerator GetTexture1(Camera screenCamera)
		{
			yield return new WaitForEndOfFrame();
			if (Texture1 != null)
				Destroy(Texture1);
			Texture1 = getScreenshotTexture(screenCamera);            
		}
		IEnumerator GetTexture2(Camera screenCamera)
		{
			yield return new WaitForEndOfFrame();
			if (Texture2 != null)
				Destroy(Texture2);
			Texture2 = getScreenshotTexture(screenCamera);            
		}
		

		Texture2D getScreenshotTexture(Camera screenCamera)
		{
			var width = UnityEngine.Screen.width;
			var height = UnityEngine.Screen.height;
			RenderTexture rt = new RenderTexture(width, height, 24);
			screenCamera.targetTexture = rt;
			screenCamera.Render();
			RenderTexture.active = rt;
			Texture2D screenShot = new Texture2D(width, height, TextureFormat.RGB24, false);
			screenShot.ReadPixels(new Rect(0, 0, width, height), 0, 0);
			screenShot.Apply();
			screenCamera.targetTexture = null;
			RenderTexture.active = null;
			Destroy(rt);
			return screenShot;
		}

		private void cleanup()
		{
			
		}
    }

    [Serializable]
    public class TransitionPreset
	{
		public string FromScreen; // Class name of the screen view scene ("ScreenExampleATransitionView")
		public string ToScreen; // Class name of the screen view scene ("ScreenExampleBTransitionView")
		public AScreenTransition Transition;
		public TransitionParams TransitionParams;
		public bool UseReverseTransition;
		public TransitionParams ReverseTransitionParams;
	}
}
