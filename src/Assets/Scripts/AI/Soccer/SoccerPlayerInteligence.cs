/*
 * Holds one soccer player's decision state: the card it plays as, its stats, and the five control
 * flags it sets each frame. A BaseSoccerBrain is assigned through one of the Initialize methods or
 * SetBrain, then drives the flags in Think and reacts to UpdateState. Stats come from the card ID
 * unless the brain supplies its own. When touch controls are attached, their pressed buttons are
 * merged on top of the brain's choices. The controllers, match manager and ball are public
 * references for the brain to read.
 */
using Assets.Scripts.Objects;
using Assets.Scripts.Objects.LeveledCards.Presets;
using Assets.Scripts.Objects.LeveledCards.Stats;
using Assets.Scripts.Objects.Player;
using Assets.Scripts.Screens.LevelScreen;
using Assets.Scripts.SoccerMatchManager;
using Assets.ExternalAssets.DorlaVia.EditorUtils.EditorAtributes;
using UnityEngine;

namespace Assets.Scripts.AI.Soccer
{
    public class SoccerPlayerInteligence : MonoBehaviour, IPlayerInteligence, IPlayerStatsHolder
    {
        public PlayerIndex PlayerIndex;
        public PlayerController PlayerController;
        public PlayerController OpponentController;
        public MatchManager MatchManager;
        public BallController BallController;
        public LevelTouchControls LevelTouchControls;

        [SerializeField] private BaseSoccerBrain _activeBrain;
        public BaseSoccerBrain ActiveBrain { get => _activeBrain; protected set => _activeBrain = value; }

        [SerializeField] private FieldSide _fieldSide;
        public FieldSide FieldSide { get => _fieldSide; set => _fieldSide = value; }

        [Header("CurrentActions")]
        public CurrentPlayerControls Controls;

        #region EditorFields

        [Header("Card Setup")]
        [SerializeField] private CardID _cardID;
        public CardID CardID
        {
            get => _cardID;
            private set => SetCardID(value);
        }

        [SerializeField] private PlayerStats _originalPlayerStats;
        public PlayerStats OriginalPlayerStats
        {
            get => _originalPlayerStats;
            set => _originalPlayerStats = value;
        }
        public PlayerStats PlayerStats
        {
            // The brain's CustomPlayerStats take priority, so a brain can override the card stats
            // without touching _originalPlayerStats; with no brain or no custom stats, the card's
            // stats are returned.
            get => ActiveBrain != null && ActiveBrain.CustomPlayerStats != null ? ActiveBrain.CustomPlayerStats : _originalPlayerStats;
        }
        private void OnDrawGizmos()
        {
            if (ActiveBrain != null)
            {
                ActiveBrain.DrawGizmos(this);
            }
        }
        private void OnDrawGizmosSelected()
        {
            if (ActiveBrain != null)
            {
                ActiveBrain.DrawGizmosSelected(this);
            }
        }
        #endregion

        #region Interface
        public IPlayerControls PlayerControls => Controls;
        /// <summary>
        /// Both state providers are the raw PlayerController references, so they are null until
        /// those fields are assigned.
        /// </summary>
        public IPlayerStateProvider PlayerState => PlayerController;
        public IPlayerStateProvider OpponentState => OpponentController;
        #endregion

        public bool ThinkingEnabled = true;

        #region Initialize
        /// <summary>
        /// The card ID is set first so that, by the time the brain initializes,
        /// _originalPlayerStats has already been rebuilt for that card.
        /// </summary>
        public void Initialize(CardID cardID, BaseSoccerBrain brain, params object[] additionalData)
        {
            CardID = cardID;
            ActiveBrain = brain;
            ActiveBrain.Initialize(this, additionalData);
        }
        public void InitializeTutorialStats(CardID cardID, BaseSoccerBrain brain)
        {
            CardID = cardID;
            ActiveBrain = brain;
            ActiveBrain.Initialize(this);
            // This runs after the CardID assignment because setting the ID reassigns
            // _originalPlayerStats; setting the ID afterwards would discard this adjustment.
            OriginalPlayerStats.BaseStats.SetBaseStats(10f, 0, 0);
        }
        /// <summary>
        /// Replaces only the brain: the card ID and stats stay as they were, and the new brain
        /// receives no additional data.
        /// </summary>
        public void SetBrain(BaseSoccerBrain brain)
        {
            ActiveBrain = brain;
            ActiveBrain.Initialize(this);
        }
        #endregion

        public void UpdateState(params object[] additionalData)
        {
            if (ActiveBrain != null)
            {
                ActiveBrain.UpdateState(this, additionalData);
            }
        }

        /// <summary>
        /// With thinking disabled or no brain, every flag is cleared, so the player stands still
        /// unless a touch button is held.
        /// </summary>
        public void Think()
        {
            if (ThinkingEnabled && ActiveBrain != null)
            {
                ActiveBrain.Think(this);
            }
            else
            { Controls.Reset(); }

            // Touch input is OR-ed in, so it can only switch actions on: a held button overrides
            // the brain, but a released button never cancels what the brain chose. For example,
            // brain Kick false with KickButton down gives true.
            if (LevelTouchControls != null)
            {
                Controls.MoveLeft = Controls.MoveLeft || LevelTouchControls.LeftButton.IsDown;
                Controls.MoveRight = Controls.MoveRight || LevelTouchControls.RightButton.IsDown;
                Controls.Jump = Controls.Jump || LevelTouchControls.JumpButton.IsDown;
                Controls.Kick = Controls.Kick || LevelTouchControls.KickButton.IsDown;
                Controls.Ability = Controls.Ability || LevelTouchControls.AbilityButton.IsDown;
            }
        }
      
        #region Local Functions
        /// <summary>
        /// Writes the backing field directly and replaces the original stats with ones built for
        /// the new card, discarding any earlier edits to them.
        /// </summary>
        private void SetCardID(CardID cardID)
        {
            _cardID = cardID;
            _originalPlayerStats = PlayerStats.GetWithCurrentBaseStats(_cardID);
        } 
        #endregion

        #region CurrentPlayerControlls
        /// <summary>
        /// Serializable so Unity stores the current flags with the component.
        /// </summary>
        [System.Serializable]
        public class CurrentPlayerControls : IPlayerControls
        {
            [SerializeField] [DisableInInspector] private bool _leftAction;
            [SerializeField] [DisableInInspector] private bool _rightAction;
            [SerializeField] [DisableInInspector] private bool _kickAction;
            [SerializeField] [DisableInInspector] private bool _jumpAction;
            [SerializeField] [DisableInInspector] private bool _abilityAction;

            #region Control Setters/Getters
            public bool MoveLeft
            {
                get => _leftAction;
                set => _leftAction = value;
            }
            public bool MoveRight
            {
                get => _rightAction;
                set => _rightAction = value;
            }
            public bool Jump
            {
                get => _jumpAction;
                set => _jumpAction = value;
            }
            public bool Kick
            {
                get => _kickAction;
                set => _kickAction = value;
            }
            public bool Ability
            {
                get => _abilityAction;
                set => _abilityAction = value;
            }
            #endregion

            /// <summary>
            /// The parameter order is left, right, jump, kick, ability, which differs from the
            /// field declaration order.
            /// </summary>
            public void SetAll(bool moveLeft, bool moveRight, bool jump, bool kick, bool ability)
            {
                _leftAction = moveLeft;
                _rightAction = moveRight;
                _jumpAction = jump;
                _kickAction = kick;
                _abilityAction = ability;
            }
            public void Reset()
            {
                _leftAction = _rightAction = _jumpAction = _kickAction = _abilityAction = false;
            } 
        }
        #endregion
    }

}
