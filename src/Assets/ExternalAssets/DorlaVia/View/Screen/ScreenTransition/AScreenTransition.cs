/*
 * Base for transitions that show screenshots of the old and new screens on two sprite renderers. A
 * TransitionManager calls Initialize first, which stores the manager and hides both renderers.
 * ShowScreenOverlay then applies this transition's clear flags and colour to the manager's camera
 * and calls SetToPreAnimationState, which shows the renderers. The manager assigns ScreenShot1 and
 * ScreenShot2, and each texture is wrapped in a sprite. Subclasses run StartTransition as a
 * coroutine; OnAnimationComplete hides the renderers and signals completion.
 */
using Assets.ExternalAssets.DorlaVia.View.Screen.ScreenTransition.transitions.Cube;
using System.Collections;
using strange.extensions.signal.impl;
using UnityEngine;

namespace Assets.ExternalAssets.DorlaVia.View.Screen.ScreenTransition
{
	/// <summary>
	/// Base class for all screen transitions, implements IScreenTransition
	/// </summary>
	public abstract class AScreenTransition : MonoBehaviour, IScreenTransition
	{
		// Cameras clear flags when transition starts
		[Header("Camera")]
		public CameraClearFlags CameraClear = CameraClearFlags.SolidColor;

		public SpriteRenderer SpriteRenderer1;
		public SpriteRenderer SpriteRenderer2;

		public Color ClearColor;

		Signal _onTransitionCompleteSignal;
		/// <summary>
		/// Created on first read, so a dispatch can only happen after something has read this
		/// property.
		/// </summary>
		public Signal OnTransitionComplete { get { return _onTransitionCompleteSignal ?? (_onTransitionCompleteSignal = new Signal()); } }
        

		Sprite _sprite1;
		Sprite _sprite2;

		Texture2D _texture1;
		Texture2D _texture2;

		/// <summary>
		/// This is the transition manager that initialized this transition
		/// </summary>
		protected TransitionManager Manager;

		/// <summary>
		/// Initialize transition
		/// </summary>
		/// <param name="manager"></param>
		public virtual void Initialize(TransitionManager manager)
		{
			Manager = manager;
			SpriteRenderer1.enabled = false;
			SpriteRenderer2.enabled = false;
		}

		public void ShowScreenOverlay(TransitionParams transitionParams = null)
		{
			// Manager is dereferenced here, so Initialize must have run first.
			if (Manager.TransitionCamera != null)
			{
				Manager.TransitionCamera.clearFlags = CameraClear;
				Manager.TransitionCamera.backgroundColor = ClearColor;
			}

			SetToPreAnimationState(transitionParams);
		}

		public virtual void SetToPreAnimationState(TransitionParams transitionParams = null)
		{
			SpriteRenderer1.enabled = true;
			SpriteRenderer2.enabled = true;
		}


		/// <summary>
		/// Use a ScreenShot of the old screen
		/// </summary>
		public virtual Texture2D ScreenShot1
		{
			set
			{
				_texture1 = value;

				if (_sprite1 != null)
				{
					// The old sprite is destroyed before the new one is made. The texture itself
					// is left alone.
					Destroy(_sprite1);
				}

				if (_texture1 != null)
				{
					// The pivot is the centre and the scale is 100 pixels per unit. For example, a
					// 1280x720 screenshot becomes a 12.8 by 7.2 unit sprite.
					_sprite1 = Sprite.Create(_texture1, new Rect(0, 0, _texture1.width, _texture1.height), new Vector2(0.5f, 0.5f), 100);

					if (SpriteRenderer1 != null)
					{
						SpriteRenderer1.sprite = _sprite1;
					}
				}
				else
				{
					_sprite1 = null;
					SpriteRenderer1.sprite = null;
				}
			}
			get
			{
				return _texture1;
			}
		}

		/// <summary>
		/// Use a ScreenShot of the new screen
		/// </summary>
		public virtual Texture2D ScreenShot2
		{
			set
			{
				_texture2 = value;

				if (_sprite2 != null)
				{
					Destroy(_sprite2);
				}

				if (_texture2 != null)
				{
					// Same as for ScreenShot1, but for the new screen and SpriteRenderer2.
					_sprite2 = Sprite.Create(_texture2, new Rect(0, 0, _texture2.width, _texture2.height), new Vector2(0.5f, 0.5f), 100);

					if (SpriteRenderer2 != null)
					{
						SpriteRenderer2.sprite = _sprite2;
					}
				}
				else
				{
					_sprite2 = null;
					SpriteRenderer2.sprite = null;
				}
			}
			get
			{
				return _texture2;
			}
		}

		/// <summary>
		/// The manager checks these flags before capturing, so an override returning false skips
		/// that screenshot.
		/// </summary>
		public virtual bool UsesScreenShot1
		{
			get { return true; }
		}

		public virtual bool UsesScreenShot2
		{
			get { return true; }
		}

		/// <summary>
		/// The manager runs this with StartCoroutine and waits for it to end before it may
		/// deactivate the overlay.
		/// </summary>
		public abstract IEnumerator StartTransition(TransitionParams transitionParams = null);

		protected virtual void OnAnimationComplete()
		{
			SpriteRenderer1.enabled = false;
			SpriteRenderer2.enabled = false;

			if (_onTransitionCompleteSignal != null)
			{
				_onTransitionCompleteSignal.Dispatch();
			}
		}
	}
}
