/*
 * Drives one bool parameter of an Animator from IsActive; a value set before Start is stored and
 * applied when Start runs.
 */
using UnityEngine;

namespace Assets.Scripts.Core.Utils
{
    public class ActiveAnimationController : MonoBehaviour
    {
        public Animator Animator;
        public string ActiveParameter = "isActive";

        private bool _isActive;
        public bool IsActive
        {
            get
            {
                return _isActive;
            }
            set
            {
                SetAnimationActive(value);
            }
        }

        private int _activeParameterHash;
        private bool _started;

        private void Start()
        {
            // The hash is taken only once, here, so the parameter used is whichever name
            // ActiveParameter holds when Start runs.
            _activeParameterHash = Animator.StringToHash(ActiveParameter);
            _started = true;
            SetAnimationActive(_isActive);
        }


        private void SetAnimationActive(bool active)
        {
            // With no Animator, or before Start, only the stored value changes.
            if (Animator != null && _started)
            {
                Animator.SetBool(_activeParameterHash,active);
            }
            _isActive = active;
        }

    }
}
