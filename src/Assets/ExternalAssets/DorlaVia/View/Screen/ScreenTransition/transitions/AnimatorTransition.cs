/*
 * Runs an Animator-driven transition. StartTransition activates the Animator's object and yields
 * once per frame until a call to OnAnimationEnded clears the busy flag.
 */
using System.Collections;
using UnityEngine;
using Assets.ExternalAssets.DorlaVia.View.Screen.ScreenTransition.transitions.Cube;

namespace Assets.ExternalAssets.DorlaVia.View.Screen.ScreenTransition.transitions
{
	public class AnimatorTransition : AScreenTransition
	{
		public Animator Animator;

		bool _animating;

		public virtual void OnAnimationEnded()
		{
			_animating = false;
		}

		public override IEnumerator StartTransition(TransitionParams transitionParams = null)
		{
			_animating = true;
			StartAnimation(transitionParams);

			while (_animating)
			{
				yield return null;
			}

			// This runs again after the loop, so overrides of OnAnimationEnded see a second call.
			OnAnimationEnded();
		}

		protected virtual void StartAnimation(TransitionParams transitionParams)
		{
			Animator.gameObject.SetActive(true);
		}
	}
}
