/*
 * Drives three bool parameters (sad, wave, happy wave) on the Animator attached to the same
 * object, and can switch that Animator on or off. Awake turns the configured parameter names into
 * hashes once. Every later change goes through a setter, either a property or SetStates. A setter
 * writes the cached field and the Animator bool only when the parameter hash exists and the
 * Animator is present; otherwise it logs a warning and leaves the field as it was. Each setter
 * ends by re-applying IsAnimating to Animator.enabled, so setters called before Awake only produce
 * warnings.
 */
using UnityEngine;

namespace Assets.Scripts.Objects.Player
{
    /// <summary>
    /// Unity adds an Animator when this component is added, so GetComponent in Awake normally finds
    /// one.
    /// </summary>
    [RequireComponent(typeof(Animator))]
    public class PlayerUIAnimationController : MonoBehaviour
    {
        #region PublicMembers

        /// <summary>
        /// These fields hold only the last value a setter applied. Nothing here pushes inspector
        /// edits to the Animator.
        /// </summary>
        [Header("Controls")]
        [SerializeField]
        private bool _isSad;

        [SerializeField]
        private bool _isWaving;

        [SerializeField]
        private bool _isWavingHappy;

        private Animator _animator;

        /// <summary>
        /// The names must match bool parameters in the Animator Controller. They are read only in
        /// Awake, so later changes have no effect, and an empty name leaves its hash at -1.
        /// </summary>
        [Header("Animation parameters")]
        public string SadParam = "sad";

        public string WavingParam = "wave";
        public string WavingHappyParam = "waveHappy";

        /// <summary>
        /// Defaults to true, but it reaches Animator.enabled only when some setter runs; Awake does
        /// not apply it.
        /// </summary>
        [SerializeField]
        private bool _isAnimating = true;

        /// <summary>
        /// The value -1 marks a parameter whose name was empty in Awake. Setters check for it
        /// before calling SetBool.
        /// </summary>
        private int _sadID = -1;
        private int _wavingID = -1;
        private int _wavingHappyID = -1;

        #endregion PublicMembers

        #region PublicProperties

        /// <summary>
        /// Assignment can be ignored with only a warning, and the getter then still returns the old
        /// value.
        /// </summary>
        public bool IsSad
        {
            set { SetSad(value); }
            get { return _isSad; }
        }

        public bool IsWaving
        {
            set { SetWave(value); }
            get { return _isWaving; }
        }

        public bool IsWavingHappy
        {
            set { SetWaveHappy(value); }
            get { return _isWavingHappy; }
        }

        /// <summary>
        /// Setting this to false disables the whole Animator. The bool parameters can still be
        /// written while it is disabled.
        /// </summary>
        public bool IsAnimating
        {
            set { SetAnimating(value); }
            get { return _isAnimating; }
        }

        #endregion PublicProperties

        #region MonoBehaviourMethods

        /// <summary>
        /// Hashing once here lets the setters call SetBool by int instead of hashing the string on
        /// every call.
        /// </summary>
        private void Awake()
        {
            _animator = GetComponent<Animator>();
            if (!string.IsNullOrEmpty(SadParam))
            {
                _sadID = Animator.StringToHash(SadParam);
            }

            if (!string.IsNullOrEmpty(WavingParam))
            {
                _wavingID = Animator.StringToHash(WavingParam);
            }

            if (!string.IsNullOrEmpty(WavingHappyParam))
            {
                _wavingHappyID = Animator.StringToHash(WavingHappyParam);
            }
        }

        #endregion MonoBehaviourMethods

        #region PublicMethods

        /// <summary>
        /// Method to set multiple bools on one row
        /// </summary>
        public void SetStates(bool isSad, bool isWaving, bool isWavingHappy)
        {
            // When the Animator is null this whole block is skipped without any warning, unlike
            // the single setters. Each parameter is handled on its own, so a missing one does not
            // block the others. For example, SetStates(true, false, true) with WavingParam empty
            // sets sad and happy wave, logs one warning, and leaves _isWaving unchanged.
            if (_animator != null)
            {
                if (_sadID != -1)
                {
                    _isSad = isSad;
                    _animator.SetBool(_sadID, _isSad);
                }
                else
                {
                    Debug.LogWarning("Either \"Sad\" parmeter is not found or animator reference is null!");
                }

                if (_wavingID != -1)
                {
                    _isWaving = isWaving;
                    _animator.SetBool(_wavingID, _isWaving);
                }
                else
                {
                    Debug.LogWarning("Either \"Waving\" parmeter is not found or animator reference is null!");
                }

                if (_wavingHappyID != -1)
                {
                    _isWavingHappy = isWavingHappy;
                    _animator.SetBool(_wavingHappyID, _isWavingHappy);
                }
                else
                {
                    Debug.LogWarning("Either \"WavingHappy\" parmeter is not found or animator reference is null!");
                }
            }

            // Runs even when the Animator is null; UpdateEnabledStates has its own null guard.
            UpdateEnabledStates();
        }

        #endregion PublicMethods

        #region PrivateMethods

        /// <summary>
        /// The property setter and SetStates follow the same rule: write both the field and the
        /// Animator, or write neither and warn.
        /// </summary>
        private void SetSad(bool value)
        {
            if (_sadID != -1 && _animator != null)
            {
                _isSad = value;
                _animator.SetBool(_sadID, _isSad);
            }
            else
            {
                Debug.LogWarning("Either \"Sad\" parmeter is not found or animator reference is null!");
            }

            UpdateEnabledStates();
        }

        private void SetWave(bool value)
        {
            if (_wavingID != -1 && _animator != null)
            {
                _isWaving = value;
                _animator.SetBool(_wavingID, _isWaving);
            }
            else
            {
                Debug.LogWarning("Either \"Waving\" parmeter is not found or animator reference is null!");
            }

            UpdateEnabledStates();
        }

        private void SetWaveHappy(bool value)
        {
            if (_wavingHappyID != -1 && _animator != null)
            {
                _isWavingHappy = value;
                _animator.SetBool(_wavingHappyID, _isWavingHappy);
            }
            else
            {
                Debug.LogWarning("Either \"WavingHappy\" parmeter is not found or animator reference is null!");
            }

            UpdateEnabledStates();
        }

        /// <summary>
        /// Stores the value even without an Animator. It is applied now if the Animator exists, and
        /// again by every later setter call.
        /// </summary>
        private void SetAnimating(bool value)
        {
            _isAnimating = value;

            UpdateEnabledStates();
        }

        /// <summary>
        /// Every setter ends here, so Animator.enabled is kept in step with _isAnimating after each
        /// change.
        /// </summary>
        private void UpdateEnabledStates()
        {
            if (_animator != null)
                _animator.enabled = _isAnimating;
        }

        #endregion PrivateMethods
    }
}
