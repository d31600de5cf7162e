/*
 * Initialize puts the object at the start point and arms it. Each Update then moves it along a
 * straight line by elapsed time over Duration, and on the frame the time reaches Duration it calls
 * onFinished and destroys itself.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Core.Dough.View
{
    /// <summary>
    /// The XP gained flies from where it was earned to the profile badge; on arrival the badge is told and the flyer goes.
    /// </summary>
    public class XPFlyAnimation : MonoBehaviour
    {
        #region Settings

        public float Duration = 1f;
        public Text AmountText;

        #endregion Settings

        #region Variables

        private Vector3 _start;
        private Vector3 _target;
        private Action _onFinished;
        private float _time;
        private bool _flying;

        #endregion Variables

        public void Initialize(int amount, Vector3 startPosition, Vector3 targetPosition, Action onFinished)
        {
            _start = startPosition;
            _target = targetPosition;
            _onFinished = onFinished;
            _time = 0f;
            _flying = true;
            if (AmountText)
            {
                AmountText.text = "+" + amount;
            }
            transform.position = startPosition;
        }

        private void Update()
        {
            if (!_flying)
            {
                return;
            }
            _time += Time.deltaTime;
            // Lerp clamps its factor to 0..1, so overshoot on the last frame lands exactly on the
            // target, and a Duration of 0 or less jumps straight there. Example: Duration 1 and
            // 0.25 s elapsed put it a quarter of the way.
            transform.position = Vector3.Lerp(_start, _target, Duration > 0f ? _time / Duration : 1f);
            if (_time >= Duration)
            {
                // Cleared before the callback, so no further Update before destruction can run the
                // finish again.
                _flying = false;
                if (_onFinished != null)
                {
                    _onFinished();
                }
                Destroy(gameObject);
            }
        }
    }
}
