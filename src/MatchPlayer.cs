/*
 * Holds one card's player for a match: health, damage and armor start from the card's definition,
 * and each change is reported through events. Health is clamped, and reaching zero marks the
 * player eliminated and raises OnEliminated. After that, Health ignores writes until Revive clears
 * the flag. Hits and selection are not stored; they are only passed on to listeners.
 */
using System;
using Assets.Scripts.Objects.LeveledCards;
using Assets.Scripts.Objects.LeveledCards.Presets;
using Assets.Scripts.Objects.Player;
using Assets.Scripts.Screens.LevelScreen;
using Assets.Scripts.SoccerMatchManager;
using UnityEngine;

public class MatchPlayer
{
    /// <summary>
    /// difference is the new health minus the previous one, so a hit from 100 to 70 reports -30 and
    /// healing reports a positive value.
    /// </summary>
    public delegate void OnHealthChangedAction(float newHealth, float maxHealth, float difference);
    public delegate void OnDamagedByHitAction(Vector2 reflectNormal, Vector2 ballVelocity, Vector2 contactPoint);

    public event Action OnEliminated;
    public event Action OnRevived;
    public event Action OnSelected;
    public event Action OnDeselected;
    public event OnHealthChangedAction OnHealthChanged;
    public event OnDamagedByHitAction OnDamagedByHit;
    public event Action<float, float> OnDamageChanged;
    public event Action<float, float> OnArmorChanged;

    private float _health;
    private float _damage;
    private float _armor;

    /// <summary>
    /// Health starts full at the definition's maximum. Damage and armor start at the definition's
    /// values, which stay available as StartingDamage and StartingArmor.
    /// </summary>
    public MatchPlayer(LevelCardSetup cardSetup, PlayerController playerController)
    {
        CardSetup = cardSetup;
        PlayerController = playerController;
        CardDefinition definition = LeveledCardPresets.Instance.GetCardDefinition(cardSetup.CardID);
        HealthMax = definition.Health;
        StartingDamage = definition.Damage;
        StartingArmor = definition.Armor;
        _health = HealthMax;
        _damage = StartingDamage;
        _armor = StartingArmor;
        GoalMultiplierIncoming = 1f;
        GoalMultiplierOutgoing = 1f;
    }

    public CardID CardID
    {
        get { return CardSetup.CardID; }
    }

    public LevelCardSetup CardSetup { get; private set; }

    public PlayerController PlayerController { get; private set; }

    public Assets.Scripts.Objects.SpecialAbility.SpecialAbility SpecialAbility { get; private set; }

    public bool IsCurrentPlayer
    {
        // Compared by reference with the controller's current player; false when there is no
        // controller.
        get { return PlayerController != null && PlayerController.CurrentPlayer == this; }
    }

    public bool IsEliminated { get; private set; }

    public float HealthMax { get; private set; }

    public float StartingDamage { get; private set; }

    public float StartingArmor { get; private set; }

    public float GoalMultiplierIncoming { get; set; }

    public float GoalMultiplierOutgoing { get; set; }

    public float Health
    {
        get { return _health; }
        // Example with HealthMax 100 and health 20: setting -15 clamps to 0, reports (0, 100, -20)
        // and then eliminates the player; later writes are dropped until Revive.
        set
        {
            if (IsEliminated)
                return;
            float previous = _health;
            _health = Mathf.Clamp(value, 0f, HealthMax);
            // A write that clamps to the same value raises nothing, as when setting 150 at full
            // health.
            if (_health == previous)
                return;
            if (OnHealthChanged != null)
                OnHealthChanged(_health, HealthMax, _health - previous);
            if (_health <= 0f)
            {
                IsEliminated = true;
                if (OnEliminated != null)
                    OnEliminated();
            }
        }
    }

    public float Damage
    {
        get { return _damage; }
        // Not clamped, and OnDamageChanged fires even when the value is unchanged; Armor works the
        // same way.
        set
        {
            _damage = value;
            if (OnDamageChanged != null)
                OnDamageChanged(_damage, StartingDamage);
        }
    }

    public float Armor
    {
        get { return _armor; }
        set
        {
            _armor = value;
            if (OnArmorChanged != null)
                OnArmorChanged(_armor, StartingArmor);
        }
    }

    public void InitializeSpecialAbility(PlayerController opponentTeam, PowerUpManager powerUpManager)
    {
        // SpecialAbility stays null until this is called.
        SpecialAbility = new Assets.Scripts.Objects.SpecialAbility.SpecialAbility(this, PlayerController, opponentTeam, powerUpManager);
    }

    public void Revive(float health)
    {
        // The flag is cleared before Health is set, because the setter ignores writes while
        // eliminated, so OnRevived fires before OnHealthChanged. Revive(0) leaves health at 0 with
        // no change event and the player not eliminated.
        if (!IsEliminated)
            return;
        IsEliminated = false;
        if (OnRevived != null)
            OnRevived();
        Health = health;
    }

    /// <summary>
    /// Only relays the hit to listeners; Health is not changed here.
    /// </summary>
    public void DamagedByHit(Vector2 reflectNormal, Vector2 ballVelocity, Vector2 contactPoint)
    {
        if (OnDamagedByHit != null)
            OnDamagedByHit(reflectNormal, ballVelocity, contactPoint);
    }

    public void SetSelected(bool selected)
    {
        // No selection state is kept, so each call raises its event again.
        if (selected)
        {
            if (OnSelected != null)
                OnSelected();
        }
        else if (OnDeselected != null)
        {
            OnDeselected();
        }
    }
}
