using strange.extensions.signal.impl;
using UnityEngine;

namespace Assets.Scripts.Core.Utils {
	/// <summary>
	/// Class that contains an int value and a strange Signal that is dispatched after each change to the value.
	/// </summary>
	public class SignallingInt {
		/// <summary>
		/// Signal containing param1: int newValue and param2: int oldValue
		/// </summary>
		public Signal<int, int> ChangeSignal {
			get {
				if (_disposed) {
					Debug.LogError("Trying to access signal of a disposed SignallingInt");
				}
				if (_changeSignal == null && !_disposed) {
					_changeSignal = new Signal<int, int>();
				}
				return _changeSignal;
			}
		}
		public int Value {
			get {
				return _value;
			}
			set {
				int old = _value;
				_value = value;
				if (_changeSignal != null) {
					_changeSignal.Dispatch(_value, old);
				}
			}
		}

		private Signal<int, int> _changeSignal;
		private int _value;
		private bool _disposed;

		/// <summary>
		/// Increases the underlying value by one and returns new value.
		/// </summary>
		public static SignallingInt operator ++(SignallingInt sInt) {
			sInt.Value++;

			return sInt;
		}

		/// <summary>
		/// Returns underlying int value.
		/// </summary>
		public static explicit operator int(SignallingInt sInt) {
			return sInt.Value;
		}
		/// <summary>
		/// Frees all held data.
		/// </summary>
		public void Dispose()
		{
			_disposed = true;
			_changeSignal = null;
		}
	}
}
