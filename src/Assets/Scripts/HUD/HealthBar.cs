/*
 * Drives a player's health bar, made of three fill images: one for current health, a delayed one
 * that trails down after damage, and an addition one that trails the missing-health share. It also
 * manages the health cells, the level text, a death flag on the animator and the damage numbers.
 * The bar follows PlayerController events for health changes, elimination and player switches.
 * Start sets the initial fills, registers the listeners and hands the pop-up to the player;
 * OnEnable and OnDisable register and unregister again. UpdateHealth sets the main fill at once
 * and starts coroutines that move the trailing images over DelayDuration seconds.
 */
using System.Collections;
using Assets.Scripts.Objects.Player;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;

namespace Assets.Scripts.HUD
{
    public class HealthBar : MonoBehaviour
    {
        public PlayerController Player;
        [SerializeField]
        private Animator _animator;

        private readonly int _animatorHashDead = Animator.StringToHash("Dead");
        
        /// <summary>
        /// Health per cell; SetCellsForMaxHealth shows one cell for each 125 health, rounded.
        /// </summary>
        private const float cellHpValue = 125f;

        public GameObject CellPrefab;
        public Transform CellsParent;

        public AbilityEffectPopUp AbilityEffectPopUp;

        public float verticalOffset = 125;
        public float DelayDuration = 1.5f;

        public Image HealthDisplay;
        public Image DelayedHealthDisplay;
        public Image DelayedHealthDisplayAddition;

        public Text LevelDisplay;

        public DamageDisplaysManager DamageDisplaysManager;

        /// <summary>
        /// Both Start and OnEnable call RegisterListeners, so this flag keeps the handlers from
        /// being added twice.
        /// </summary>
        private bool _bListenerRegistered;

        private Coroutine coroutine;
        private Coroutine coroutineAddition;

        private void Start()
        {
            HealthDisplay.fillAmount = 1f;
            DelayedHealthDisplay.fillAmount = 1f;
            DelayedHealthDisplayAddition.fillAmount = 0f;
            RegisterListeners();
            Player.AbilityEffectPopUp = AbilityEffectPopUp;

            if (Player.CurrentPlayer != null)
            {
                // Runs only if a player is already current; otherwise the first OnPlayerSelected
                // event sets the cells and the level.
                UpdatePlayer(Player.CurrentPlayer, null);
            }
        }

        private void RegisterListeners()
        {
            if (Player != null && !_bListenerRegistered)
            {
                Player.OnHealthChanged += UpdateHealth;
                Player.OnEliminated += OnCurrentPlayerEliminated;
                Player.OnPlayerSelected += UpdatePlayer;
                _bListenerRegistered = true;
            }
        }

        private void UnregisterListeners()
        {
            if (_bListenerRegistered)
            {
                Player.OnHealthChanged -= UpdateHealth;
                Player.OnEliminated -= OnCurrentPlayerEliminated;
                Player.OnPlayerSelected -= UpdatePlayer;
                _bListenerRegistered = false;
            }
        }

        private void UpdatePlayer(MatchPlayer player, MatchPlayer previousPlayer)
        {
            SetCellsForMaxHealth(player.HealthMax);
            LevelDisplay.text = player.CardSetup.Level.ToString();
            _animator.SetBool(_animatorHashDead,false);
            // Sets the addition image to the missing share of the current fill; UpdatePlayer
            // itself leaves HealthDisplay unchanged.
            DelayedHealthDisplayAddition.fillAmount = 1f - HealthDisplay.fillAmount;
        }

        public void OnCurrentPlayerEliminated()
        {
            _animator.SetBool(_animatorHashDead,true);
        }

        private void OnEnable()
        {
            RegisterListeners();
        }

        private void OnDisable()
        {
            UnregisterListeners();
        }


        private void UpdateHealth(float newValue, float maxHealth, float difference)
        {
            // The fill is a plain ratio; for example, 300 of 500 health gives 0.6.
            float newPercentage = newValue / maxHealth;

            HealthDisplay.fillAmount = newPercentage;

            // Running trails are stopped first so a new change never competes with an older
            // animation on the same image.
            if (coroutine != null)
            {
                StopCoroutine(coroutine);
            }

            if (coroutineAddition != null)
            {
                StopCoroutine(coroutineAddition);
            }

            // Healing, or no change, snaps the delayed image up at once. Only a drop starts the
            // slow trail down, which keeps the lost health visible for DelayDuration.
            if (HealthDisplay.fillAmount >= DelayedHealthDisplay.fillAmount)
            {
                DelayedHealthDisplay.fillAmount = HealthDisplay.fillAmount;
            }
            else
            {
                coroutine = StartCoroutine(UpdateDelayedHealth(newPercentage));
            }
            
            // Mirrors the trail from the missing side, where the addition image covers 1 minus
            // health. When health drops, the addition snaps up at once; when health rises, it
            // trails down. For example, with the addition at 0.4, healing to 0.8 animates the
            // addition from 0.4 to 0.2.
            if (HealthDisplay.fillAmount < 1f - DelayedHealthDisplayAddition.fillAmount)
            {
                DelayedHealthDisplayAddition.fillAmount = 1f - HealthDisplay.fillAmount;
            }
            else
            {
                coroutineAddition = StartCoroutine(UpdateDelayedHealthAddition(1f - newPercentage));
            }

            // Only losses produce a damage number; for example, a difference of -37.6 shows 38.
            if (difference < 0f)
            {
                DamageDisplaysManager.ShowDamage(Mathf.RoundToInt(-difference));
            }
        }

        IEnumerator UpdateDelayedHealth(float targetPercentage)
        {
            float difference = Mathf.Abs(DelayedHealthDisplay.fillAmount - targetPercentage);
            // The speed is fixed at the start, so any move takes about DelayDuration seconds
            // whatever its length. For example, going from 1.0 to 0.6 over 1.5 s moves about 0.267
            // per second. Unscaled time keeps the trail moving even when Time.timeScale is slowed
            // or zero.
            float changePerSecond = difference / DelayDuration;

            // The loop stops once the fill is within 0.01 of the target, and the line after it
            // snaps the fill to the exact value.
            while (System.Math.Abs(DelayedHealthDisplay.fillAmount - targetPercentage) > 0.01f)
            {
                DelayedHealthDisplay.fillAmount = Mathf.MoveTowards(DelayedHealthDisplay.fillAmount,
                    targetPercentage, changePerSecond * Time.unscaledDeltaTime);
                yield return null;
            }

            DelayedHealthDisplay.fillAmount = targetPercentage;
        }

        IEnumerator UpdateDelayedHealthAddition(float targetPercentage)
        {
            float difference = Mathf.Abs(DelayedHealthDisplayAddition.fillAmount - targetPercentage);
            float changePerSecond = difference / DelayDuration;

            while (Mathf.Abs(DelayedHealthDisplayAddition.fillAmount - targetPercentage) > 0.01f)
            {
                DelayedHealthDisplayAddition.fillAmount = Mathf.MoveTowards(DelayedHealthDisplayAddition.fillAmount,
                    targetPercentage, changePerSecond * Time.unscaledDeltaTime);
                yield return null;
            }

            DelayedHealthDisplayAddition.fillAmount = targetPercentage;
        }

        private void SetCellsForMaxHealth(float maxHealth)
        {
            // For example, 500 max health needs 4 cells and 570 needs 5, since 4.56 rounds up.
            int requiredCells = Mathf.RoundToInt(maxHealth / cellHpValue);
            int currentCells = CellsParent.childCount;

            // Surplus children are destroyed from the end. Both loops use the child count read
            // before any Destroy call, so the second loop adds cells only when currentCells is
            // below requiredCells, and only the shortfall.
            for (int i = currentCells - 1; i >= requiredCells; i--)
            {
                Destroy(CellsParent.GetChild(i).gameObject);
            }

            for (int i = 0; i < requiredCells - currentCells; i++)
            {
                Instantiate(CellPrefab, CellsParent, false);
            }
        }
    }
}
