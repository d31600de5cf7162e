/*
 * Yield instruction whose wait runs on real time scaled by the window's WindowTimeScale, so it
 * ignores Time.timeScale and follows the window's own speed.
 */
using Assets.ExternalAssets.DorlaVia.View.Window;
using UnityEngine;

namespace Assets.Scripts.Core.View.Window {
	public class WaitForSecondsWindow : CustomYieldInstruction {
		float waitTime;
		float _previousRTime;
		float _currentTime;

		ABaseWindowController _windowController;

		public WaitForSecondsWindow(ABaseWindowController windowController, float time) {
			_previousRTime = Time.realtimeSinceStartup;
			_windowController = windowController;

			waitTime = time;
		}

		public override bool keepWaiting {
			get {
				float realTime = Time.realtimeSinceStartup;
				// The scale is read on each poll, so changes apply from then on. For example, at
				// WindowTimeScale 0.5 a 2-second wait takes 4 real seconds.
				_currentTime += (realTime - _previousRTime) * _windowController.WindowTimeScale;
				_previousRTime = realTime;

				return _currentTime < waitTime;
			}
		}
	}
}
