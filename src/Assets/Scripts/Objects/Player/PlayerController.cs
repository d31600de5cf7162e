/*
 * Holds one side's team of MatchPlayers, built by Initialize from the level card setups, and
 * tracks which player is current. SelectPlayer moves the subscriptions to the current player's
 * health, elimination and hit events, and this class re-raises them as its own events, so outside
 * listeners follow whichever player is active without subscribing again. When the current player
 * is eliminated, the class raises OnEliminated and selects the first player still in play. Ball
 * collisions and abilities act only on the current player.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.AI;
using Assets.Scripts.HUD;
using Assets.Scripts.Screens.LevelScreen;
using Assets.Scripts.SoccerMatchManager;
using UnityEngine;

namespace Assets.Scripts.Objects.Player
{
    public class PlayerController : MonoBehaviour, IPlayerStateProvider
    {
        public Animator Animator;
        public KickCalculator KickCalculator;

        public event Action OnGoalScored;
        public event MatchPlayer.OnDamagedByHitAction OnCurrentPlayerDamagedByHit;
        public event Action<MatchPlayer, MatchPlayer> OnPlayerSelected;
        public event MatchPlayer.OnHealthChangedAction OnHealthChanged;
        public event Action OnEliminated;

        private readonly List<MatchPlayer> _players = new List<MatchPlayer>();

        public List<MatchPlayer> Players
        {
            get { return _players; }
        }

        public MatchPlayer CurrentPlayer { get; private set; }

        public AbilityEffectPopUp AbilityEffectPopUp { get; set; }

        public bool ControlsEnabled { get; set; }

        /// <summary>
        /// Without a KickCalculator the player is never in kick range.
        /// </summary>
        public bool InKickRange
        {
            get { return KickCalculator != null && KickCalculator.InRange; }
        }

        public Vector3 Position
        {
            get { return transform.position; }
        }

        /// <summary>
        /// Damage and the health properties read CurrentPlayer directly, so they need a selected
        /// player.
        /// </summary>
        public float Damage
        {
            get { return CurrentPlayer.Damage; }
        }

        public float Health
        {
            get { return CurrentPlayer.Health; }
            set { CurrentPlayer.Health = value; }
        }

        public float HealthMax
        {
            get { return CurrentPlayer.HealthMax; }
        }

        public void Initialize(IEnumerable<LevelCardSetup> cards, PlayerController opponent, PowerUpManager powerUpManager)
        {
            // Clearing the list lets Initialize rebuild the team. The old current player is still
            // unsubscribed when SelectPlayer picks the new first player.
            _players.Clear();
            foreach (LevelCardSetup card in cards)
            {
                _players.Add(new MatchPlayer(card, this));
            }
            // Special abilities are set up in a second pass, once every player of the team has
            // been built.
            foreach (MatchPlayer player in _players)
            {
                player.InitializeSpecialAbility(opponent, powerUpManager);
            }
            // An empty card list leaves no current player.
            SelectPlayer(_players.Count > 0 ? _players[0] : null);
        }

        public void SelectPlayer(MatchPlayer player)
        {
            MatchPlayer previous = CurrentPlayer;
            // Selecting the current player again does nothing and raises no OnPlayerSelected.
            if (previous == player)
                return;
            if (previous != null)
            {
                previous.OnHealthChanged -= CurrentPlayerHealthChanged;
                previous.OnEliminated -= CurrentPlayerEliminated;
                previous.OnDamagedByHit -= CurrentPlayerDamagedByHit;
                // CurrentPlayer is already null while previous.SetSelected(false) runs.
                CurrentPlayer = null;
                previous.SetSelected(false);
            }
            CurrentPlayer = player;
            if (player != null)
            {
                player.OnHealthChanged += CurrentPlayerHealthChanged;
                player.OnEliminated += CurrentPlayerEliminated;
                player.OnDamagedByHit += CurrentPlayerDamagedByHit;
                player.SetSelected(true);
            }
            // Listeners receive the new player and then the previous one; either may be null.
            if (OnPlayerSelected != null)
                OnPlayerSelected(player, previous);
        }

        public bool IsTeamEliminated
        {
            // TrueForAll is true for an empty list, so a team with no players counts as
            // eliminated.
            get { return _players.TrueForAll(p => p.IsEliminated); }
        }

        public float TeamHealth
        {
            get
            {
                // Every player's health is summed, eliminated players included.
                float health = 0f;
                foreach (MatchPlayer player in _players)
                    health += player.Health;
                return health;
            }
        }

        public void GoalScored()
        {
            if (OnGoalScored != null)
                OnGoalScored();
        }

        public void PlayHitAnimation()
        {
            if (Animator != null)
                Animator.SetTrigger("Hit");
        }

        public void ApplyAbility(Ability.Ability ability)
        {
            if (CurrentPlayer == null)
                return;
            PlayHitAnimation();
            // The ability's strength is reduced by the current player's armor. For example,
            // strength 20 and armor 0.25 take away 15 health, and armor 1 takes away none.
            CurrentPlayer.Health -= ability.BaseEffectStrength * (1f - CurrentPlayer.Armor);
        }

        private void OnCollisionEnter2D(Collision2D other)
        {
            // Only objects tagged Ball count. The hit uses the first contact's normal and point
            // together with the collision's relative velocity, and it reads CurrentPlayer without
            // a null check.
            if (other.gameObject.CompareTag("Ball"))
                CurrentPlayer.DamagedByHit(other.contacts[0].normal, other.relativeVelocity, other.contacts[0].point);
        }

        private void CurrentPlayerHealthChanged(float newHealth, float maxHealth, float difference)
        {
            if (OnHealthChanged != null)
                OnHealthChanged(newHealth, maxHealth, difference);
        }

        private void CurrentPlayerDamagedByHit(Vector2 reflectNormal, Vector2 ballVelocity, Vector2 contactPoint)
        {
            if (OnCurrentPlayerDamagedByHit != null)
                OnCurrentPlayerDamagedByHit(reflectNormal, ballVelocity, contactPoint);
        }

        private void CurrentPlayerEliminated()
        {
            // Listeners hear of the elimination while the eliminated player is still current.
            if (OnEliminated != null)
                OnEliminated();
            // Find returns the first player not eliminated, in team order. If there is none, the
            // eliminated player stays current.
            MatchPlayer next = _players.Find(p => !p.IsEliminated);
            if (next != null)
                SelectPlayer(next);
        }
    }
}
