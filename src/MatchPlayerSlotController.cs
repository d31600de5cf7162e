/*
 * Shows one match player in a slot: head avatar, background shadow, current-player highlight,
 * elimination cross with a smoke animation, attack and defense boost icons, and a small health
 * bar. InitializeFromMatchPlayer binds a MatchPlayer, or clears the slot, and then subscribes to
 * the player's events, which keep the visuals current. OnEnable and OnDisable subscribe and
 * unsubscribe, so events reach the slot only while it is active. A boost icon is green when its
 * stat is above the starting value, red when below, and hidden when equal.
 */
using Assets.Scripts.Objects.LeveledCards.Presets;
using Assets.Scripts.Playfab.Data;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;
using Assets.Scripts.Playfab;
using Assets.Scripts.Core;
using Assets.Scripts.Objects.LeveledCards;

public class MatchPlayerSlotController : MonoBehaviour
{
    [SerializeField] private Image _headImage;
    [SerializeField] private GameObject _shadowBg;
    [SerializeField] private GameObject _activePlayerHighlight;
    [SerializeField] private GameObject _cross;
    [Header("Elimination PopUp")] [SerializeField]
    Animator _animator;

    [Space(10)] [SerializeField] private Image _attackBoost;
    [SerializeField] private Image _defenseBoost;
    [SerializeField] private Color green;
    [SerializeField] private Color red;
    [SerializeField] private GameObject _healthBarGO;
    [SerializeField] private Image _healthBarImage;
    
    private readonly int _animatorHashEliminationSmoke = Animator.StringToHash("Elimination");

    /// <summary>
    /// Player shown in this slot; null, or a player with CardID.Undefined, means the slot is empty.
    /// </summary>
    private MatchPlayer _associatedPlayer;
    public MatchPlayer AssociatedPlayer
    {
        get { return _associatedPlayer; }
    }

    /// <summary>
    /// Keeps the handlers from being added twice, since both InitializeFromMatchPlayer and OnEnable
    /// call Subscribe.
    /// </summary>
    private bool _listenersRegistered;

    public void SetActiveHighlight(bool isActivePlayer)
    {
        if (_activePlayerHighlight != null)
        {
            _activePlayerHighlight.SetActive(isActivePlayer);
        }
    }

    public void SetCross(bool isCrossEnabled)
    {
        if (_cross != null)
        {
            _cross.SetActive(isCrossEnabled);
        }

        // The head is toggled only when a player is bound, so clearing the cross does not reveal
        // the hidden head of an empty slot.
        if (_headImage != null && _associatedPlayer != null)
        {
            _headImage.gameObject.SetActive(!isCrossEnabled);
        }
    }

    private void AnimateEliminationSmoke()
    {
        if (_animator != null)
        {
            _animator.SetTrigger(_animatorHashEliminationSmoke);
        }
    }

    public void AnimateEliminationSmokeDelayed(float delayInSeconds)
    {
        // Clears the cross first so the smoke plays over the restored head; Invoke then runs
        // AnimateEliminationSmoke after the given number of seconds.
        SetCross(false);
        Invoke(nameof(AnimateEliminationSmoke), delayInSeconds);
    }

    public void SetOccupied(bool isSlotOccupied)
    {
        // Unlike the other setters, this one does not null-check _shadowBg or _headImage, so both
        // must be assigned.
        _shadowBg.SetActive(isSlotOccupied);
        _headImage.gameObject.SetActive(isSlotOccupied);
        if (!isSlotOccupied)
        {
            SetActiveHighlight(false);
            SetCross(false);
        }
    }

    public void SetPlayerIcon(CardID cardID)
    {
        // Uses the head sprite of the avatar entry whose CardId equals cardID.
        _headImage.sprite = LeveledCardPresets.Instance.AvatarsDefinition.AvatarsForPlayers.Find(
            card => card.CardId == cardID).AvatarDefinition.HeadSprite;
    }


    private void OnEnable()
    {
        Subscribe();
        // The boost icons start hidden on each enable and reappear only on the next damage or
        // armor change, elimination, revival or re-initialization.
        if (_attackBoost != null)
        {
            _attackBoost.gameObject.SetActive(false);
        }

        if (_defenseBoost != null)
        {
            _defenseBoost.gameObject.SetActive(false);
        }


        // Changes made while the slot was disabled were not heard, so the health bar is refreshed
        // from the bound player. An unbound slot gets 0 of 1, which hides the bar.
        if (_associatedPlayer != null)
        {
            OnHealthChanged(_associatedPlayer.Health, _associatedPlayer.HealthMax, 0f);
        }
        else
        {
            OnHealthChanged(0f, 1f, 0f);
        }
    }

    private void OnDisable()
    {
        Unsubscribe();
    }


    private void Subscribe()
    {
        if (_associatedPlayer != null && !_listenersRegistered)
        {
            _associatedPlayer.OnSelected += OnPlayerSelected;
            _associatedPlayer.OnDeselected += OnPlayerDeselected;
            _associatedPlayer.OnHealthChanged += OnHealthChanged;
            _associatedPlayer.OnEliminated += OnPlayerEliminated;
            _associatedPlayer.OnRevived += OnPlayerRevived;
            _associatedPlayer.OnDamageChanged += OnDamageChanged;
            _associatedPlayer.OnArmorChanged += OnArmorChanged;
            // Subscribe does nothing while no player is bound; the flag lets Unsubscribe remove
            // exactly the handlers that were added.
            _listenersRegistered = true;
        }
    }

    private void Unsubscribe()
    {
        if (_associatedPlayer != null && _listenersRegistered)
        {
            _associatedPlayer.OnSelected -= OnPlayerSelected;
            _associatedPlayer.OnDeselected -= OnPlayerDeselected;
            _associatedPlayer.OnHealthChanged -= OnHealthChanged;
            _associatedPlayer.OnEliminated -= OnPlayerEliminated;
            _associatedPlayer.OnRevived -= OnPlayerRevived;
            _associatedPlayer.OnDamageChanged -= OnDamageChanged;
            _associatedPlayer.OnArmorChanged -= OnArmorChanged;
            _listenersRegistered = false;
        }
    }

    private void OnPlayerEliminated()
    {
        // Elimination and revival both re-run the bonus updates; an eliminated player is passed as
        // (0, 0), which hides both boost icons.
        SetCross(true);
        UpdateArmorBonus();
        UpdateDamageBonus();
    }

    private void OnPlayerRevived()
    {
        SetCross(false);
        UpdateArmorBonus();
        UpdateDamageBonus();
    }

    private void OnPlayerSelected()
    {
        SetActiveHighlight(true);
    }

    private void OnPlayerDeselected()
    {
        SetActiveHighlight(false);
    }

    private void OnHealthChanged(float newValue, float maxHealth, float difference)
    {
        if (_healthBarGO != null)
        {
            // The bar is shown only for wounded players who are still alive, so it is hidden both
            // at full health and at zero.
            _healthBarGO.SetActive(newValue > 0f && newValue < maxHealth);
        }

        if (_healthBarImage != null)
        {
            // Guards against division by zero; for example, 40 of 160 gives a fill of 0.25.
            _healthBarImage.fillAmount = maxHealth != 0f ? newValue / maxHealth : 0f;
        }
    }

    private void OnDamageChanged(float newValue, float startingValue)
    {
        if (_attackBoost != null)
        {
            // For example, damage 12 against a starting 10 shows a green icon, while equal values
            // hide it.
            _attackBoost.gameObject.SetActive(newValue != startingValue);
            _attackBoost.color = newValue > startingValue ? green : red;
        }
    }

    private void OnArmorChanged(float newValue, float startingValue)
    {
        if (_defenseBoost != null)
        {
            _defenseBoost.gameObject.SetActive(newValue != startingValue);
            _defenseBoost.color = newValue > startingValue ? green : red;
        }
    }

    private void UpdateDamageBonus()
    {
        if (_associatedPlayer != null && !_associatedPlayer.IsEliminated)
        {
            OnDamageChanged(_associatedPlayer.Damage,_associatedPlayer.StartingDamage);
        }
        else
        {
            OnDamageChanged(0f, 0f);
        }
    }

    private void UpdateArmorBonus()
    {
        if (_associatedPlayer != null && !_associatedPlayer.IsEliminated)
        {
            OnArmorChanged(_associatedPlayer.Armor,_associatedPlayer.StartingArmor);
        }
        else
        {
            OnArmorChanged(0f, 0f);
        }
    }

    public void InitializeFromMatchPlayer(MatchPlayer player)
    {
        // Drops the previous player's handlers before replacing it; otherwise that player's events
        // would keep driving this slot.
        Unsubscribe();
        _associatedPlayer = player;
        // Returns before subscribing, so an empty slot listens to no events.
        if (player == null || player.CardID == CardID.Undefined)
        {
            SetOccupied(false);
            return;
        }

        SetOccupied(true);

        SetPlayerIcon(player.CardID);

        UpdateArmorBonus();
        UpdateDamageBonus();
        SetCross(player.IsEliminated);
        SetActiveHighlight(player.IsCurrentPlayer);

        // Subscribes even if the slot is currently disabled; the flag keeps a later OnEnable from
        // adding the handlers a second time.
        Subscribe();
    }
}
