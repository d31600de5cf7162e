/*
 * Drives a player's Animator and an optional LookAt2DController from a handful of boolean states
 * and two speed values. Awake hashes the configured parameter names once. The public properties
 * then route through private setters, which write to the Animator only when a hash exists and log
 * a warning otherwise. State changes end in UpdateEnabledStates, which derives from the combined
 * flags whether head tracking and the Animator are enabled. Awake has to run before any setter:
 * until then the IDs are -1 and _animator is null, so writes are skipped.
 */
using UnityEngine;
using Assets.Scripts.Core.Graphic;

namespace Assets.Scripts.Objects.Player
{
    [RequireComponent(typeof(Animator))]
    public class PlayerAnimationController : MonoBehaviour
    {
        #region Component references

        [Header("BallFollowing")]
        public LookAt2DController LookAt2DController;

        #endregion

        #region Fields

        [Header("Controls")]
        [SerializeField]
        private bool _isSad = false;

        [SerializeField]
        private bool _isWaving = false;

        [SerializeField]
        private bool _isWavingHappy = false;

        [SerializeField]
        private bool _isDead = false;

        [SerializeField]
        private bool _isHeadTracking = true;

        [SerializeField]
        private bool _isAnimating = true;

        private Animator _animator;

        [Header("Animation parameters")]
        public string AbsSpeedXParam = "absSpeedX";
        public string SpeedYParam = "speedY";
        public string SadParam = "sad";
        public string WavingParam = "wave";
        public string WavingHappyParam = "waveHappy";
        /// <summary>
        /// Unlike the string parameters, these two are hashed when the field is initialised and are
        /// used without any -1 check.
        /// </summary>
        public int DeadParam = Animator.StringToHash("dead");
        public int AltDeathParam = Animator.StringToHash("useAltDeath");

        /// <summary>
        /// A value of -1 marks a parameter whose name was left empty. Setters test for it and log
        /// instead of writing to the Animator.
        /// </summary>
        private int _absSpeedXID = -1, _speedYID = -1, _sadID = -1, _wavingID = -1, _wavingHappyID = -1;

        public bool IsSad { get { return _isSad; } set { SetSad(value); } }
        public bool IsWaving { get { return _isWaving; } set { SetWave(value); } }
        public bool IsWavingHappy { get { return _isWavingHappy; } set { SetWaveHappy(value); } }
        public bool IsDead { get { return _isDead; } set { SetDead(value); } }
        public bool IsHeadTracking { get { return _isHeadTracking; } set { SetHeadTracking(value); } }
        public bool IsAnimating { get { return _isAnimating; } set { SetAnimating(value); } }
        /// <summary>
        /// Write-only: the speeds are forwarded to the Animator and never stored here.
        /// </summary>
        public float AbsSpeedX { set { SetSpeedX(value); } }
        public float SpeedY { set { SetSpeedY(value); } }

        #endregion

        #region MonoBehaviour's callbacks

        void Awake()
        {
            _animator = GetComponent<Animator>();

            // An empty or null name leaves the ID at -1, which disables that parameter for every
            // later setter call.
            if(!string.IsNullOrEmpty(AbsSpeedXParam))
            {
                _absSpeedXID = Animator.StringToHash(AbsSpeedXParam);
            }

            if(!string.IsNullOrEmpty(SpeedYParam))
            {
                _speedYID = Animator.StringToHash(SpeedYParam);
            }

            if(!string.IsNullOrEmpty(SadParam))
            {
                _sadID = Animator.StringToHash(SadParam);
            }

            if(!string.IsNullOrEmpty(WavingParam))
            {
                _wavingID = Animator.StringToHash(WavingParam);
            }

            if(!string.IsNullOrEmpty(WavingHappyParam))
            {
                _wavingHappyID = Animator.StringToHash(WavingHappyParam);
            }
        }
        #endregion

        #region Public methods

        /// <summary>
        /// Sets all three expressive flags in one call and recomputes enabled states once. When
        /// _animator is null, none of the flags are stored, but UpdateEnabledStates still runs with
        /// the old values.
        /// </summary>
        public void SetStates(bool isSad, bool isWaving, bool isWavingHappy)
        {
            if(_animator != null)
            {
                if(_sadID != -1)
                {
                    _isSad = isSad;
                    _animator.SetBool(_sadID, _isSad);
                }
                else
                {
                    Debug.LogWarning("Either \"Sad\" parmeter is not found or animator reference is null!");
                }

                if(_wavingID != -1)
                {
                    _isWaving = isWaving;
                    _animator.SetBool(_wavingID, _isWaving);
                }
                else
                {
                    Debug.LogWarning("Either \"Waving\" parmeter is not found or animator reference is null!");
                }

                if(_wavingHappyID != -1)
                {
                    _isWavingHappy = isWavingHappy;
                    _animator.SetBool(_wavingHappyID, _isWavingHappy);
                }
                else
                {
                    Debug.LogWarning("Either \"WavingHappy\" parmeter is not found or animator reference is null!");
                }
            }

            UpdateEnabledStates();
        }

        #endregion

        #region Interface methods

        /// <summary>
        /// Speed changes do not affect head tracking or Animator enabling, so unlike the bool
        /// setters this does not call UpdateEnabledStates.
        /// </summary>
        private void SetSpeedX(float value)
        {
            if(_absSpeedXID != -1 && _animator != null)
            {
                _animator.SetFloat(_absSpeedXID, value);
            }
            else
            {
                Debug.LogWarning("Either \"SpeedXParam\" parmeter is not found or animator reference is null!");
            }
        }

        private void SetSpeedY(float value)
        {
            if(_speedYID != -1 && _animator != null)
            {
                _animator.SetFloat(_speedYID, value);
            }
            else
            {
                Debug.LogWarning("Either \"SpeedYParam\" parmeter is not found or animator reference is null!");
            }
        }

        /// <summary>
        /// The field changes only if the Animator write can happen. Otherwise _isSad keeps its
        /// previous value, while the enabled states are still refreshed.
        /// </summary>
        private void SetSad(bool value)
        {
            if(_sadID != -1 && _animator != null)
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
            if(_wavingID != -1 && _animator != null)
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
            if(_wavingHappyID != -1 && _animator != null)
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
        /// The flag is stored unconditionally and DeadParam is written without the -1 or null
        /// checks used elsewhere. Setting it true also clears sad, waving and waving-happy through
        /// SetStates. Passing false clears only the dead flag and leaves the other states and
        /// useAltDeath as they were.
        /// </summary>
        private void SetDead(bool value)
        {
            _isDead = value;

            _animator.SetBool(DeadParam, _isDead);

            if(value)
            {
                SetStates(false, false, false);
                // Random.Range(0f, 1f) returns a value from 0 to 1. A result of 0.5 or more
                // selects the alternate death, so each death animation is chosen about half the
                // time.
                _animator.SetBool(AltDeathParam, UnityEngine.Random.Range(0f, 1f) >= 0.5f);
            }

            UpdateEnabledStates();
        }

        /// <summary>
        /// Only toggles Animator.enabled through UpdateEnabledStates. Parameter values set while
        /// disabled are still written to the Animator.
        /// </summary>
        private void SetAnimating(bool value)
        {
            _isAnimating = value;

            UpdateEnabledStates();
        }

        private void SetHeadTracking(bool value)
        {
            _isHeadTracking = value;

            UpdateEnabledStates();
        }

        #endregion

        #region Private methods

        private void UpdateEnabledStates()
        {
            // Update LookAt2DController states
            if(LookAt2DController != null)
            {
                // Head tracking is suppressed while the Animator is running and any expressive
                // state is active. For example, with _isHeadTracking, _isAnimating and _isWaving
                // all true, ignoreCMD is true and the controller is disabled. With _isAnimating
                // false, ignoreCMD is false, so tracking follows _isHeadTracking alone.
                bool ignoreCMD = _isAnimating && (_isSad || _isWaving || _isWavingHappy || _isDead);
                
                LookAt2DController.enabled = _isHeadTracking && !ignoreCMD;
            }

            // Update Animator states
            if(_animator != null)
            {
                // Animator.enabled mirrors _isAnimating on every call, whichever setter triggered
                // it.
                _animator.enabled = _isAnimating;
            }
        }

        #endregion
    }
}
