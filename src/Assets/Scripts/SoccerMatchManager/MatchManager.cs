/*
 * Runs one match between a left and a right player controller. StartMatch sets both sides against
 * each other with the shared power-up manager, resets time and scores and enters Playing; Update
 * then advances the clock each frame and ends the match when a team is eliminated or time runs
 * out. A goal from either trigger adds to the scorer's score and costs the conceding side's
 * current player health. EndMatch turns both controls off and raises OnMatchEnded, once per
 * started match since Update stops outside Playing.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Objects;
using Assets.Scripts.Objects.Player;
using Assets.Scripts.Screens.LevelScreen;
using UnityEngine;

namespace Assets.Scripts.SoccerMatchManager
{
    public class MatchManager : MonoBehaviour
    {
        public enum MatchState
        {
            NotStarted,
            Playing,
            LeftPlayerWon,
            RightPlayerWon,
            Draw
        }

        public enum Result
        {
        }

        public PlayerController PlayerLeftController;
        public PlayerController PlayerRightController;
        public BallController BallController;
        public PowerUpManager PowerUpManager;
        public ScoreTrigger LeftGoalTrigger;
        public ScoreTrigger RightGoalTrigger;
        /// <summary>
        /// In seconds, against CurrentTime, which adds Time.deltaTime each frame.
        /// </summary>
        public float MatchDuration = 90f;

        public event Action<MatchState> OnMatchEnded;

        public PlayerController LastPlayerKicked { get; set; }

        public object Settings { get; private set; }

        public MatchState CurrentState { get; private set; }

        public float CurrentTime { get; private set; }

        public int LeftScore { get; private set; }

        public int RightScore { get; private set; }

        public int CurrentIntTime
        {
            get { return (int)CurrentTime; }
        }

        /// <summary>
        /// The left team's share of the summed health, 0.5 when both are zero; for example 30 and
        /// 10 give 30 / 40 = 0.75.
        /// </summary>
        public float GetTeamHealthRatio
        {
            get
            {
                float left = PlayerLeftController.TeamHealth;
                float total = left + PlayerRightController.TeamHealth;
                return total > 0f ? left / total : 0.5f;
            }
        }

        void OnEnable()
        {
            if (LeftGoalTrigger != null)
                LeftGoalTrigger.OnTriggered += OnLeftGoal;
            if (RightGoalTrigger != null)
                RightGoalTrigger.OnTriggered += OnRightGoal;
        }

        void OnDisable()
        {
            if (LeftGoalTrigger != null)
                LeftGoalTrigger.OnTriggered -= OnLeftGoal;
            if (RightGoalTrigger != null)
                RightGoalTrigger.OnTriggered -= OnRightGoal;
        }

        public void StartMatch(object settings, IEnumerable<LevelCardSetup> leftCards, IEnumerable<LevelCardSetup> rightCards)
        {
            Settings = settings;
            PlayerLeftController.Initialize(leftCards, PlayerRightController, PowerUpManager);
            PlayerRightController.Initialize(rightCards, PlayerLeftController, PowerUpManager);
            PlayerLeftController.ControlsEnabled = true;
            PlayerRightController.ControlsEnabled = true;
            LastPlayerKicked = null;
            CurrentTime = 0f;
            LeftScore = 0;
            RightScore = 0;
            CurrentState = MatchState.Playing;
            if (BallController != null)
                BallController.ResetObject();
        }

        void Update()
        {
            if (CurrentState != MatchState.Playing)
                return;
            CurrentTime += Time.deltaTime;
            // Elimination is checked before time and the left side first, so if both teams fall in
            // the same frame the right side wins.
            if (PlayerLeftController.IsTeamEliminated)
                EndMatch(MatchState.RightPlayerWon);
            else if (PlayerRightController.IsTeamEliminated)
                EndMatch(MatchState.LeftPlayerWon);
            else if (CurrentTime >= MatchDuration)
            {
                float ratio = GetTeamHealthRatio;
                // At time-up the healthier team wins; an exact 0.5 ratio, including both healths
                // at zero, is a draw.
                EndMatch(ratio > 0.5f ? MatchState.LeftPlayerWon : ratio < 0.5f ? MatchState.RightPlayerWon : MatchState.Draw);
            }
        }

        /// <summary>
        /// The left goal trigger credits the right side, and the right trigger the left.
        /// </summary>
        void OnLeftGoal()
        {
            Goal(PlayerRightController, PlayerLeftController);
        }

        void OnRightGoal()
        {
            Goal(PlayerLeftController, PlayerRightController);
        }

        void Goal(PlayerController scorer, PlayerController receiver)
        {
            // Goals outside Playing, before the start or after the end, are ignored.
            if (CurrentState != MatchState.Playing)
                return;
            MatchPlayer shooter = scorer.CurrentPlayer;
            MatchPlayer keeper = receiver.CurrentPlayer;
            if (shooter != null && keeper != null)
                keeper.Health -= shooter.Damage * shooter.GoalMultiplierOutgoing * keeper.GoalMultiplierIncoming;
            if (scorer == PlayerLeftController)
                LeftScore++;
            else
                RightScore++;
            scorer.GoalScored();
            if (BallController != null)
                BallController.ResetObject();
        }

        void EndMatch(MatchState state)
        {
            CurrentState = state;
            PlayerLeftController.ControlsEnabled = false;
            PlayerRightController.ControlsEnabled = false;
            // Listeners run after controls are off and CurrentState already holds the result.
            if (OnMatchEnded != null)
                OnMatchEnded(state);
        }
    }
}
