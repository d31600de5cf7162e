using strange.extensions.signal.impl;
using UnityEngine;

namespace Assets.Scripts.Core.Utils {
	/// <summary>
	/// Class that contains a strange Signal that is dispatched after each change to a value.
	/// </summary>
	public class SignallingClass<T> where T : class {
		/// <summary>
		/// Signal containing param1: T newValue
		/// </summary>
		public Signal<T> ChangeSignal {
			get {
				if (_disposed) {
					Debug.LogError("Trying to access signal of a disposed SignallingInt");
				}
				if (_changeSignal == null && !_disposed) {
					_changeSignal = new Signal<T>();
				}
				return _changeSignal;
			}
		}

		private Signal<T> _changeSignal;
		private bool _disposed;

		protected void Dispatch(T param) {
			if (_changeSignal != null) {
				_changeSignal.Dispatch(param);
			}
		}

		/// <summary>
		/// Frees all held data.
		/// </summary>
		public void Dispose() {
			_disposed = true;
			_changeSignal = null;
		}
	}
}
