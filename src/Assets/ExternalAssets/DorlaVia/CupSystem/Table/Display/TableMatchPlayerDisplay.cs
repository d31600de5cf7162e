/*
 * Shows the player's previous table match: both team crests, a marker on the player's side, the
 * score, a background color for the outcome and an optional reward. While enabled, it listens to
 * the table save object's change signal and rebuilds the whole view through UpdateData on each
 * change. Subclasses can change the data source through GetTableSO and supply a reward through
 * GetReward. The base class returns no reward, so the reward root stays hidden.
 */
namespace Assets.ExternalAssets.DorlaVia.CupSystem.Table.Display {
    using System;

    using Assets.ExternalAssets.DorlaVia.CupSystem.Teams;
    using Assets.Scripts.Core.Dough;
    using Assets.Scripts.Core.Dough.View;
    using Assets.Scripts.Data;

    using UnityEngine;
    using UnityEngine.UI;

    public class TableMatchPlayerDisplay : MonoBehaviour {
        /// <summary>
        /// Color of the background image when match is undefined (not played, etc)
        /// </summary>
        public Color BaseColor;

        /// <summary>
        /// Color of the background image when match was won
        /// </summary>
        public Color VictoryColor;

        /// <summary>
        /// Color of the background image when match was tie
        /// </summary>
        public Color TieColor;

        /// <summary>
        /// Color of the background image when match was lost
        /// </summary>
        public Color DefeatColor;

        /// <summary>
        /// Background image
        /// </summary>
        public Image BackgroundImage;

        /// <summary>
        /// Score text
        /// </summary>
        public Text ScoreText;

        /// <summary>
        /// Image of the left team
        /// </summary>
        public Image LeftTeamImage;

        /// <summary>
        /// Image of the Right team
        /// </summary>
        public Image RightTeamImage;

        /// <summary>
        /// Gameobject with selector for left team
        /// </summary>
        public GameObject LeftTeamSelector;

        /// <summary>
        /// Gameobject with selector for right team
        /// </summary>
        public GameObject RightTeamSelector;

        /// <summary>
        /// GO root for displaying results
        /// </summary>
        public GameObject RewardRootGO;

        /// <summary>
        /// Field for displaying results
        /// </summary>
        public CurrencyDisplay RewardCurrencyDisplay;

        /// <summary>
        /// The listener is added before the first refresh so that later table changes reach
        /// UpdateData. Here GetTableSO must return an object, because unlike OnDisable this method
        /// has no null guard.
        /// </summary>
        private void OnEnable() {
            GetTableSO().OnChangeSignal.AddListener(OnTableChange);

            UpdateData();
        }

        /// <summary>
        /// The listener is removed only while a table still exists.
        /// </summary>
        private void OnDisable() {
            if (GetTableSO() != null) {
                GetTableSO().OnChangeSignal.RemoveListener(OnTableChange);
            }
        }

        /// <summary>
        /// Updates the displayed data
        /// </summary>
        public void UpdateData() {
            // The match and the couple of team indices come from the same table. TeamA fills the
            // left side and TeamB the right.
            TableSO table = GetTableSO();
            TwoTeamTableMatch playerMatch = table.GetPreviousTeamTableMatchForPlayer();
            Couple teams = GetTableSO().GetPreviousMatchCoupleForPlayer();

            // With no previous match the view goes back to a neutral state: selectors and reward
            // hidden, a placeholder score and the base color. Both crests show the shared default
            // sprite, or are hidden if there is none. The early return keeps the result and score
            // code below from running on a null match.
            if (playerMatch == null) {
                if (LeftTeamSelector != null) {
                    LeftTeamSelector.gameObject.SetActive(false);
                }

                if (RightTeamSelector != null) {
                    RightTeamSelector.gameObject.SetActive(false);
                }

                if (ScoreText != null) {
                    ScoreText.text = "- : -";
                }

                if (RewardRootGO != null) {
                    RewardRootGO.SetActive(false);
                }

                if (BackgroundImage != null) {
                    BackgroundImage.color = BaseColor;
                }

                if (LeftTeamImage != null) {
                    if (TeamPresets.GlobalTeamDefinitions.DefaultSprite != null) {
                        LeftTeamImage.sprite = TeamPresets.GlobalTeamDefinitions.DefaultSprite;
                        LeftTeamImage.enabled = true;
                    } else {
                        LeftTeamImage.enabled = false;
                    }
                }

                if (RightTeamImage != null) {
                    if (TeamPresets.GlobalTeamDefinitions.DefaultSprite != null) {
                        RightTeamImage.sprite = TeamPresets.GlobalTeamDefinitions.DefaultSprite;
                        RightTeamImage.enabled = true;
                    } else {
                        RightTeamImage.enabled = false;
                    }
                }

                return;
            } else {
                string playerTeamID = table.GetTeamAtIndex(teams.TeamA);
                string otherTeamID = table.GetTeamAtIndex(teams.TeamB);

                TeamDefinition teamDefinition;
                // A crest changes only when a team definition is found. Otherwise the image keeps
                // the sprite and enabled state left by the previous refresh.
                if (LeftTeamImage != null) {
                    teamDefinition = TeamPresets.GetTeamDefinition(playerTeamID);
                    if (teamDefinition != null) {
                        LeftTeamImage.sprite = teamDefinition.TeamSprite;
                        LeftTeamImage.enabled = true;
                    }
                }

                if (RightTeamImage != null) {
                    teamDefinition = TeamPresets.GetTeamDefinition(otherTeamID);
                    if (teamDefinition != null) {
                        RightTeamImage.sprite = teamDefinition.TeamSprite;
                        RightTeamImage.enabled = true;
                    }
                }

                // Marks the side whose index equals PlayerIndex. For example, PlayerIndex 3 with
                // the couple (5, 3) turns on only the right selector.
                if (LeftTeamSelector != null) {
                    LeftTeamSelector.gameObject.SetActive(table.PlayerIndex == teams.TeamA);
                }

                if (RightTeamSelector != null) {
                    RightTeamSelector.gameObject.SetActive(table.PlayerIndex == teams.TeamB);
                }
            }

            // The result is queried apart from the match and chooses the background color and
            // whether a reward is shown. The reward is fetched even for Undefined, which ignores
            // it.
            MatchResult result = GetTableSO().GetPreviousResultForPlayer();
            CurrencyAmount reward = GetReward(result);

            switch (result)
            {
                case MatchResult.Undefined:
                    if (BackgroundImage != null)
                    {
                        BackgroundImage.color = BaseColor;
                    }

                    if (RewardRootGO != null)
                    {
                        RewardRootGO.SetActive(false);
                    }

                    break;
                case MatchResult.Victory:
                    if (BackgroundImage != null)
                    {
                        BackgroundImage.color = VictoryColor;
                    }

                    // The reward root appears only for a reward with a positive value. Otherwise
                    // it is hidden, so an amount from an earlier refresh does not stay on screen.
                    // Tie and Defeat follow the same rule.
                    if (RewardRootGO != null && reward != null && reward.Value > 0)
                    {
                        RewardRootGO.SetActive(true);
                        RewardCurrencyDisplay.SetCurrency(reward);
                    }
                    else if (RewardRootGO != null)
                    {
                        RewardRootGO.SetActive(false);
                    }

                    break;
                case MatchResult.Tie:
                    if (BackgroundImage != null)
                    {
                        BackgroundImage.color = TieColor;
                    }

                    if (RewardRootGO != null && reward != null && reward.Value > 0)
                    {
                        RewardRootGO.SetActive(true);
                        RewardCurrencyDisplay.SetCurrency(reward);
                    }
                    else if (RewardRootGO != null)
                    {
                        RewardRootGO.SetActive(false);
                    }

                    break;
                case MatchResult.Defeat:
                    if (BackgroundImage != null)
                    {
                        BackgroundImage.color = DefeatColor;
                    }

                    if (RewardRootGO != null && reward != null && reward.Value > 0) {
                        RewardRootGO.SetActive(true);
                        RewardCurrencyDisplay.SetCurrency(reward);
                    } else if (RewardRootGO != null) {
                        RewardRootGO.SetActive(false);
                    }

                    break;
                default:
                    // A MatchResult value not handled above throws instead of being silently
                    // skipped.
                    throw new ArgumentOutOfRangeException();
            }

            if (ScoreText != null)
            {
                // An unplayed match keeps the placeholder. Scores are shown in the match's stored
                // player 1 : player 2 order, not reordered by side.
                if (playerMatch.Played)
                {
                    ScoreText.text = string.Format("{0} : {1}", playerMatch.Player1Score, playerMatch.Player2Score);
                }
                else
                {
                    ScoreText.text = "- : -";
                }
            }
        }

        /// <summary>
        /// Hook for subclasses. The base returns null, which keeps RewardRootGO hidden for every
        /// result.
        /// </summary>
        protected virtual CurrencyAmount GetReward(MatchResult matchResult)
        {
            return null;
        }

        /// <summary>
        /// Called when scriptable object has been changed
        /// </summary>
        /// <param name="table">Table scriptable object</param>
        private void OnTableChange(TableSO table) {
            // The passed table is ignored, because UpdateData reads again through GetTableSO.
            UpdateData();
        }

        /// <summary>
        /// The single source used for subscribing, unsubscribing and refreshing. An override must
        /// return the same object in OnEnable and OnDisable so that the listener removed is the one
        /// that was added.
        /// </summary>
        protected virtual TableSO GetTableSO() {
            return GlobalData.TableData;
        }
    }
}
