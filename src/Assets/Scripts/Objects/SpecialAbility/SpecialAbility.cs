using Assets.Scripts.Core;
using Assets.Scripts.Data;
using Assets.Scripts.HUD;
using Assets.Scripts.Objects.LeveledCards;
using Assets.Scripts.Objects.LeveledCards.Presets;
using Assets.Scripts.Objects.Player;
using Assets.Scripts.Objects.SpecialAbility.Actions;
using Assets.Scripts.SoccerMatchManager;
using System;
using UnityEngine;

namespace Assets.Scripts.Objects.SpecialAbility
{
    /// <summary>
    /// Представляет способность игрока
    /// </summary>
	public class SpecialAbility
	{
        /// <summary>
        /// Событие, при котором пропивается действие
        /// </summary>
		private SpecialAbilityTrigger _trigger;
        /// <summary>
        /// Цель действия
        /// </summary>
		private SpecialAbilityTarget _target;
        /// <summary>
        /// Действие
        /// </summary>
		private AAction _action;
        /// <summary>
        /// Работает ли способность со скамейки
        /// </summary>
		private bool _bWorksOffTheBench;
        /// <summary>
        /// Флаг наложения способности
        /// </summary>
		private bool _isAppliedPassive;

        /// <summary>
        /// Ссылка на игрока, который обладает способностью
        /// </summary>
		private MatchPlayer _player;
       
        /// <summary>
        /// Ссылка на команду, которая обладает способностью
        /// </summary>
		private PlayerController _playerTeam;
       
        /// <summary>
        /// Ссылка на команду противника
        /// </summary>
		private PlayerController _opponentTeam;

        /// <summary>
        /// Ссылка на менеджер бонусов
        /// </summary>
		private PowerUpManager _powerupManager;
        private SpecialAbilityLevelingType _lvlType;

        /// <summary>
        /// Конструктор класса (используется в матче)
        /// </summary>
        /// <param name="player">Ссылка на игрока, который обладает способностью</param>
        /// <param name="playerTeam">Ссылка на команду, которая обладает способностью</param>
        /// <param name="opponentTeam">Ссылка на команду противника</param>
        /// <param name="powerupManager">Ссылка на менеджер бонусов</param>
		public SpecialAbility(MatchPlayer player, PlayerController playerTeam, PlayerController opponentTeam, PowerUpManager powerupManager = null) : this(LeveledCardPresets.Instance.GetCardDefinition(player.CardID), player.CardSetup.Level)
		{
			_player = player;
			_playerTeam = playerTeam;
			_opponentTeam = opponentTeam;
			_powerupManager = powerupManager;
			if (player.CardSetup.Level >= LeveledCardPresets.Instance.GetCardDefinition(player.CardID).SpecialAbilityFromLevel)
			{
				RegisterListeners();
				_player.OnEliminated += OnPlayerEliminated;
			}
		}

		public SpecialAbility(CardID cardID) : this(Card.GetCachedCard(cardID).Definition, Card.GetCachedCard(cardID).Data.Level)
		{

		}

        private bool _isEnabled = true;

		public SpecialAbility(CardDefinition cardDef, int playerLevel)
		{
			_trigger = cardDef.SpecialAbilityTrigger;
			_target = cardDef.SpecialAbilityTarget;
			_bWorksOffTheBench = cardDef.bSpecialAbilityWorksOffBench;
			_lvlType = cardDef.SpecialAbilityLevelingType;

			switch (cardDef.SpecialAbilityAction)
			{
				case SpecialAbilityAction.Frenzy:
					_action = new ActionIncrementDamage(this, cardDef, playerLevel);
					break;
				case SpecialAbilityAction.Cripple:
					_action = new ActionDecrementDamage(this, cardDef, playerLevel);
					break;
				case SpecialAbilityAction.Vitalize:
					_action = new ActionHealPercent(this, cardDef, playerLevel);
					break;
				case SpecialAbilityAction.Protection:
					_action = new ActionProtection(this, cardDef, playerLevel);
					break;
				case SpecialAbilityAction.DrainLife:
					_action = new ActionHealPercent(this, cardDef, playerLevel);
					break;
				case SpecialAbilityAction.Neutralize:
					_action = new ActionNeutralize(this, cardDef, playerLevel);
					break;
				case SpecialAbilityAction.Replenish:
					_action = new ActionHealPercent(this, cardDef, playerLevel);
					break;
				case SpecialAbilityAction.Aid:
					_action = new ActionHealIncrement(this, cardDef, playerLevel);
					break;
				case SpecialAbilityAction.HeatUp:
					_action = new ActionIncrementDamage(this, cardDef, playerLevel);
					break;
				case SpecialAbilityAction.Tamper:
					_action = new ActionTamper(this, cardDef, playerLevel);
					break;
				case SpecialAbilityAction.Rage:
					_action = new ActionRage(this, cardDef, playerLevel);
					break;
				case SpecialAbilityAction.Reinforce:
					_action = new ActionReinforce(this, cardDef, playerLevel);
					break;
				case SpecialAbilityAction.PoisonCloud:
					_action = new ActionPoisonCloud(this, cardDef, playerLevel);
					break;
				case SpecialAbilityAction.Revive:
					_action = new ActionRevive(this, cardDef, playerLevel);
					break;
				case SpecialAbilityAction.Resilience:
					_action = new ActionResilience(this, cardDef, playerLevel);
					break;
				case SpecialAbilityAction.Voodoo:
					_action = new ActionVoodoo(this, cardDef, playerLevel);
					break;

				default:
					throw new NotImplementedException();
			}
		}

		/// <summary>
		/// Цель действия
		/// </summary>
		public MatchPlayer[] Target
		{
			get
			{
				if (_target == SpecialAbilityTarget.Self)
					return new MatchPlayer[] { _player };
				if (_target == SpecialAbilityTarget.OwnTeam)
                    return _playerTeam.Players.ToArray();
				if (_target == SpecialAbilityTarget.ActiveOpponent)
					return new MatchPlayer[] { _opponentTeam.CurrentPlayer };
				if (_target == SpecialAbilityTarget.OpponentTeam)
                    return _opponentTeam.Players.ToArray();
                if (_target == SpecialAbilityTarget.ActiveTeammate)
                    return new MatchPlayer[] { _playerTeam.CurrentPlayer };
				return new MatchPlayer[0];
			}
		}

		/// <summary>
		/// Вероятность наложения способности
		/// </summary>
		public float Rate
		{
			get
			{
				if (_action != null)
					return _action.Rate;

				return 0f;
			}
		}

		/// <summary>
		/// Лимит определенного действия для способности
		/// </summary>
		public float Limit
		{
			get
			{
				if (_action != null)
					return _action.Limit;

				return 0f;
			}
		}

		/// <summary>
		/// Базовое действие для следующего уровня
		/// </summary>
		public float NextLevel
		{
			get
			{
				if (_action != null)
					return _action.NextLevel;

				return 0f;
			}
		}

		// ссылка на игрока
		public MatchPlayer Player
		{
			get
			{
				return _player;
			}
		}
        /// <summary>
        /// Разрешить_запретить_применять_способность
        /// </summary>
        public void SetEnabled(bool enabled)
        {
            if (enabled == _isEnabled)
            {
                Debug.LogError("Ability already enabled/disabled");
                return;
            }
            _isEnabled = enabled;
            if(_trigger == SpecialAbilityTrigger.Passive && (!(_action is ActionNeutralize)))
            {
                if (enabled)
                    Apply();
                else if(!enabled)
                    Remove();
            }
        }
		/// <summary>
		/// Обработчик события - выбор игрока
		/// </summary>
		void OnPlayerSelected()
		{
			Apply();
		}

		/// <summary>
		/// Обработчик события - отмена выбора игрока
		/// </summary>
		void OnPlayerDeselected()
		{
			if (!_bWorksOffTheBench)
				Remove();
		}

		/// <summary>
		/// Обработчик события - смена текущего игрока команды соперника
		/// </summary>
		void OnOpponentPlayerChanged(MatchPlayer selectedPlayer, MatchPlayer previousPlayer)
		{
			// если игрок со способностью выбран или способность работает его скамейки
			if (_player.IsCurrentPlayer || _bWorksOffTheBench)
			{
				// сброс способности предыдущего выбранного игрока
				if (_action != null)
				{
					_action.Remove(new MatchPlayer[] { previousPlayer });
					_isAppliedPassive = false;
				}

				// применение способности к выбранному игроку
				Apply();
			}
		}

		/// <summary>
		/// Обработчик события - исключение игрока
		/// </summary>
		void OnPlayerEliminated()
		{
			// отмена действия
			Remove();

			// отмена регистрации слушателей ожидаемых событий
			UnregisterListeners();
			_player.OnEliminated -= OnPlayerEliminated;
			_player.OnRevived += OnPlayerRevived;
		}

		/// <summary>
		/// Обработчик события - восстановление игрока
		/// </summary>
		void OnPlayerRevived()
		{
			if (_trigger == SpecialAbilityTrigger.Passive)
				Apply();

			RegisterListeners();
			_player.OnEliminated += OnPlayerEliminated;
			_player.OnRevived -= OnPlayerRevived;
            if (_trigger == SpecialAbilityTrigger.Passive)
                Apply();
		}

		/// <summary>
		/// Регистрация слушателей ожидаеых событий
		/// </summary>
		void RegisterListeners()
		{
			// в зависимости от события, которое иннициирует способность
			switch (_trigger)
			{
				// получение гола
				case SpecialAbilityTrigger.OnGoalReceived:
					_opponentTeam.OnGoalScored += Apply;
					break;

				// получение польза
				case SpecialAbilityTrigger.OnGoalScored:
					_playerTeam.OnGoalScored += Apply;
					break;

				// изменение уровня здоровья
				case SpecialAbilityTrigger.OnHealthChanged:
					_player.OnHealthChanged += Apply;
					break;

				// нанесение урона противнику
				case SpecialAbilityTrigger.OnHitOpponent:
					_opponentTeam.OnCurrentPlayerDamagedByHit += Apply;
					break;

				// получение урона от игрока соперника
				case SpecialAbilityTrigger.OnHitReceived:
					_player.OnDamagedByHit += Apply;
					break;

				// пассивное действие
				case SpecialAbilityTrigger.Passive:
					// если игрок со способностью выбран или он работает со скамейки
					if (_playerTeam.CurrentPlayer == _player || _bWorksOffTheBench)
						Apply();

                    // добавление слушателя при выборе или отмене выбора
                    _player.OnSelected += OnPlayerSelected;
					_player.OnDeselected += OnPlayerDeselected;

                    // если необходимо добавляем слушателя при смене текущего игрока соперника
                    if (_target == SpecialAbilityTarget.ActiveOpponent)
						_opponentTeam.OnPlayerSelected += OnOpponentPlayerChanged;
					break;

                // захват бонуса
				case SpecialAbilityTrigger.OnHitPowerup:
					_powerupManager.OnHitPowerup += ApplyOnHitPowerup;
					break;
				default:
					throw new Exception("invalid trigger value");
			}
		}

		/// <summary>
		/// Отмена регистрации слушателей ожидаемых событий
		/// </summary>
		void UnregisterListeners()
		{
			// в зависимости от события, которое иннициирует способность
			switch (_trigger)
			{
				// получение гола
				case SpecialAbilityTrigger.OnGoalReceived:
					_opponentTeam.OnGoalScored -= Apply;
					break;

                // получение полза
				case SpecialAbilityTrigger.OnGoalScored:
					_playerTeam.OnGoalScored -= Apply;
					break;

                // изменение уровня здоровья
				case SpecialAbilityTrigger.OnHealthChanged:
					_player.OnHealthChanged -= Apply;
					break;

                // нанесение урона противнику
				case SpecialAbilityTrigger.OnHitOpponent:
					_opponentTeam.OnCurrentPlayerDamagedByHit -= Apply;
					break;

                // получение урона от игрока соперника
				case SpecialAbilityTrigger.OnHitReceived:
					_player.OnDamagedByHit -= Apply;
					break;

                // пассивное действие
				case SpecialAbilityTrigger.Passive:
					// удаление слушателя при выборе или отмене выбора
					_player.OnSelected -= OnPlayerSelected;
					_player.OnDeselected -= OnPlayerDeselected;

                    // если необходимо удаляем слушателя при смене текущего игрока соперника
                    if (_target == SpecialAbilityTarget.ActiveOpponent)
						_opponentTeam.OnPlayerSelected -= OnOpponentPlayerChanged;
					break;

                // захват бонуса
				case SpecialAbilityTrigger.OnHitPowerup:
					_powerupManager.OnHitPowerup -= ApplyOnHitPowerup;
					break;
				default:
					break;
			}
		}
        /// <summary>
        /// Отмена действия способности
        /// </summary>
        void Remove()
		{
            // если действие не пустое и способность была наложена
			if (_action != null && _isAppliedPassive)
			{
                // отмена применения
				_action.Remove(Target);
				_isAppliedPassive = false;
			}
		}

		/// <summary>
		/// Применение способности
		/// </summary>
		void Apply()
		{
            // отмена применения способности в таких случаях:
            // если игрок не выбран, способность не работает со скамейки ИЛИ игрок уничтожен ИЛИ способность уже была наложена
			if ((_playerTeam.CurrentPlayer != _player && !_bWorksOffTheBench)  || (_player.IsEliminated || _isAppliedPassive))
				return;
            if(!_isEnabled)
            {
                // показ эффекта сопротивления у соперника
                if (_opponentTeam != null && _opponentTeam.AbilityEffectPopUp != null)
                {
                    _opponentTeam.AbilityEffectPopUp.EffectType = AbilityEffectPopUp.AbilityEffectType.Resistance;
                    SoundManager.PlaySFX(SoundModel.Instance.EffectShield, false, 0f, float.MaxValue, float.MaxValue, default(Vector3), null, SoundDuckingSetting.DoNotDuck, 0f, 1f);
                }
                return;
            }

            // если действие не пустое
			if (_action != null)
			{
                // применение действия
				_action.Apply(Target);

                // если способность пассивная (способность применения способности)
				if (_trigger == SpecialAbilityTrigger.Passive)
					_isAppliedPassive = true;
			}
		}

		/// <summary>
		/// Обработчик события изменения здоровья игрока (соответствует делегату MatchPlayer.OnHealthChangedAction)
		/// </summary>
		/// <param name="newHealth"></param>
		/// <param name="maxHealth"></param>
		/// <param name="difference"></param>
		void Apply(float newHealth, float maxHealth, float difference)
		{
			Apply();
		}

		/// <summary>
		/// Обработчик события получения урона игроком (соответствует делегату MatchPlayer.OnDamagedByHitAction)
		/// </summary>
		/// <param name="reflectNormal"></param>
		/// <param name="ballVelocity"></param>
		/// <param name="contactPoint"></param>
		void Apply(Vector2 reflectNormal, Vector2 ballVelocity, Vector2 contactPoint)
		{
			Apply();
		}

		/// <summary>
		/// Обработчик события - нанесение удара игроком по бонусу
		/// </summary>
		void ApplyOnHitPowerup()
		{
			if (_powerupManager != null && _powerupManager.LastTouchPlayer == _playerTeam)
				Apply();
		}
	}
}
