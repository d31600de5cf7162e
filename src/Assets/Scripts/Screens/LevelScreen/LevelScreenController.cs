/*
 * Chooses its path by the type of the settings object given to PrepareScreen. LeagueLevelSetings
 * means the cup path, one player card against one opponent card; anything else starts with the
 * player's saved line-up on both sides. When MatchManager reports the end, stats are saved first,
 * then an ICampaignLevelSettings goes to the league manager if it is MultiplayerLevelSettings and
 * to the soccer campaigns manager otherwise, and a LeagueLevelSetings goes to the league cup. The
 * same object later picks the screen the continue button returns to.
 */
using System.Collections.Generic;
using Assets.ExternalAssets.DorlaVia.CampaignSystem;
using Assets.ExternalAssets.DorlaVia.CampaignSystem.MultiplayerSystem;
using Assets.ExternalAssets.DorlaVia.CampaignSystem.SoccerSystem;
using Assets.ExternalAssets.DorlaVia.CupSystem;
using Assets.ExternalAssets.DorlaVia.CupSystem.League;
using Assets.ExternalAssets.DorlaVia.View.Screen;
using Assets.Scripts.Core;
using Assets.Scripts.Core.Dough;
using Assets.Scripts.Core.View.Screen;
using Assets.Scripts.Data;
using Assets.Scripts.Graphic;
using Assets.Scripts.Graphic.Rewards;
using Assets.Scripts.Objects.LeveledCards;
using Assets.Scripts.Objects.LeveledCards.Presets;
using Assets.Scripts.Playfab;
using Assets.Scripts.SoccerMatchManager;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Screens.LevelScreen
{
    /// <summary>
    /// The Level screen. It starts the match of the settings it is opened with (a campaign, league or cup match)
    /// and, when the match ends, hands the result to the campaign or the league (stars) or to the cup, pays the
    /// after-match bonus and the cup reward, reports a league match to the server and shows the match end panel.
    /// </summary>
    public class LevelScreenController : BaseScreenController
    {
        public MatchManager MatchManager;
        // The match's HUD, shown once the match has started with its settings.
        public GameObject Hud;
        public StarRequirementDisplay[] StarRequirementDisplays;
        public AfterLevelBonusDisplay AfterLevelBonusDisplay;
        public RewardsDisplay RewardsDisplay;
        public GameObject MatchEndPanel;
        public Button ContinueButton;

        /// <summary>
        /// Held from PrepareScreen until continue is clicked; when the screen is opened with no
        /// arguments it is null, which starts the line-up match, skips both campaign and cup
        /// handling, and returns to the campaign.
        /// </summary>
        private object _settings;

        private void Awake()
        {
            // Subscribed once in Awake and never removed, so the handler stays attached for the
            // screen's lifetime.
            MatchManager.OnMatchEnded += OnMatchEnded;
            ContinueButton.onClick.AddListener(OnContinueClicked);
        }

        public override void PrepareScreen(params object[] list)
        {
            _settings = list.Length > 0 ? list[0] : null;
        }

        public override void OnScreenOpened()
        {
            MatchEndPanel.SetActive(false);
            LeagueLevelSetings cupSettings = _settings as LeagueLevelSetings;
            if (cupSettings != null)
            {
                // Only index 0 of each side is used, so a cup match is one card against one.
                MatchManager.StartMatch(_settings, new[] { cupSettings.GetPlayerCard(0) }, new[] { cupSettings.GetOpponentCard(0) });
            }
            else
            {
                // A campaign or league match: the player's line-up, against the same cards on the other side.
                List<LevelCardSetup> lineUp = GetLineUp();
                MatchManager.StartMatch(_settings, lineUp, lineUp);
            }
            Hud.SetActive(true);
        }

        private static List<LevelCardSetup> GetLineUp()
        {
            CampaignGlobalSO data = GlobalData.CampaignGlobalData;
            List<LevelCardSetup> cards = new List<LevelCardSetup>();
            // Positions are read in attacker, midfielder, defender, goalkeeper order; an Undefined
            // position is skipped, so an empty slot just shortens the line-up.
            foreach (CardID cardID in new[] { data.AttackerEnumID, data.MidfielderEnumID, data.DefenderEnumID, data.GoalKeeperEnumID })
            {
                if (cardID != CardID.Undefined)
                {
                    cards.Add(new LevelCardSetup { CardID = cardID, Level = Card.GetCachedCard(cardID).Data.Level });
                }
            }
            return cards;
        }

        private void OnMatchEnded(MatchManager.MatchState state)
        {
            bool won = state == MatchManager.MatchState.LeftPlayerWon;
            // Counted and saved for every ended match of any type; a draw counts as played but not
            // won.
            GlobalData.StatsData.MatchesPlayed++;
            GlobalData.StatsData.MatchesWon += won ? 1 : 0;
            GlobalData.StatsData.ScoredGoals += MatchManager.LeftScore;
            GlobalData.StatsData.Save();
            ICampaignLevelSettings campaignSettings = _settings as ICampaignLevelSettings;
            LeagueLevelSetings cupSettings = _settings as LeagueLevelSetings;
            if (campaignSettings != null)
            {
                // League and campaign matches share the same star logic and differ only in the
                // manager holding the season.
                CompleteCampaignMatch(campaignSettings is MultiplayerLevelSettings ? MultiplayerLeaguesManager.Instance : (BaseSoccerCampaignsManager)SoccerCampaignsManager.Instance, campaignSettings, won);
            }
            else if (cupSettings != null)
            {
                CompleteCupMatch(cupSettings, state);
            }
            // The bonus is paid on the left side's goals for every match type, with the other four
            // arguments passed as zero.
            AfterLevelBonusDisplay.RewardAndDisplayBonus(MatchManager.LeftScore, 0, 0, 0, 0);
            if (campaignSettings is MultiplayerLevelSettings)
            {
                Singleton<PlayfabManager>.Instance.OnMatchEnded(won);
            }
            MatchEndPanel.SetActive(true);
        }

        private void CompleteCampaignMatch(BaseSoccerCampaignsManager manager, ICampaignLevelSettings settings, bool won)
        {
            // The first star is the win; the season's stars preset gives the others.
            MatchStarsPreset starsPreset = manager.GetSoccerSeason(settings.SeasonID).MatchStarsPreset;
            // Example: a win meeting one of the two preset requirements gives 1 + 1 = 2 stars; a
            // loss gives 0, since each extra requirement also needs the win.
            int stars = won ? 1 : 0;
            StarRequirementDisplays[0].Setup(StarRequirement.Requirement.Win, string.Empty, won);
            StarRequirement[] requirements = { starsPreset.Requrement1, starsPreset.Requrement2 };
            for (int i = 0; i < requirements.Length; i++)
            {
                bool completed = won && IsCompleted(requirements[i]);
                if (completed)
                {
                    stars++;
                }
                // StarRequirementDisplays needs at least three entries: index 0 for the win, 1 and
                // 2 for the preset's two requirements.
                StarRequirementDisplays[i + 1].Setup(requirements[i].RequirementType, requirements[i].RequirementValue.ToString(), completed);
            }
            SoccerMatch match = manager.GetSoccerSeasonMatch(settings.SeasonID, settings.MatchID);
            // Stars only rise: stored 3 and a new 1 keep 3.
            match.SetNumberOfUnlockedStars(Mathf.Max(stars, match.GetNumberOfUnlockedStars()));
        }

        private bool IsCompleted(StarRequirement requirement)
        {
            switch (requirement.RequirementType)
            {
                case StarRequirement.Requirement.MinScoredGoals:
                    return MatchManager.LeftScore >= requirement.RequirementValue;
                case StarRequirement.Requirement.MaxOpponentGoals:
                    return MatchManager.RightScore <= requirement.RequirementValue;
                case StarRequirement.Requirement.MaxPlayersEliminated:
                    // Counts the left team's eliminated players; with a limit of 1, two eliminated
                    // fail the star.
                    return MatchManager.PlayerLeftController.Players.FindAll(p => p.IsEliminated).Count <= requirement.RequirementValue;
                default:
                    // Requirement types not listed here count as met.
                    return true;
            }
        }

        private void CompleteCupMatch(LeagueLevelSetings settings, MatchManager.MatchState state)
        {
            // From the player's side: a left win is Victory, a right win Defeat, and anything
            // else, such as Draw, a Tie.
            MatchResult result = state == MatchManager.MatchState.LeftPlayerWon ? MatchResult.Victory
                : state == MatchManager.MatchState.RightPlayerWon ? MatchResult.Defeat : MatchResult.Tie;
            // Read before the match is completed, so it is the reward of the match just played; a
            // null reward shows nothing.
            CurrencyAmount reward = LeagueCup.Instance.GetCurrentMatchReward(result);
            // The cup's match for the player has the opponent first and the player's team second.
            LeagueCup.Instance.CompleteCurrentMatch(new BasicMatch(settings.MatchSetup.Team1, settings.MatchSetup.Team2, MatchManager.RightScore, MatchManager.LeftScore));
            if (reward != null)
            {
                RewardsDisplay.ApplyRewards(new List<CurrencyAmount> { reward });
            }
        }

        private void OnContinueClicked()
        {
            // Back to the cup's screen, the league's or the campaign.
            Game.ScreenMgr.ChangeScreen(_settings is LeagueLevelSetings ? ScreenIDs.TOURNAMENT_SCREEN : _settings is MultiplayerLevelSettings ? ScreenIDs.MULTIPLAYER_SCREEN : ScreenID.Campaign.ToString());
        }
    }
}
