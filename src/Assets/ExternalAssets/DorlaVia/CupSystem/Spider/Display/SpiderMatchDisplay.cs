/*
 * Shows one match of the bracket held by the SpiderSO from GetSpiderSO, chosen by SeriesIndex and
 * MatchIndex. While enabled, it listens to the whole bracket's change signal and re-reads its
 * match on every dispatch, so a change to any match refreshes it. UpdateData toggles a selector
 * over the player's side, writes the score or a placeholder, sets the team sprites and picks a
 * background colour from the player's standing in this match. A null match is accepted and drawn
 * as empty.
 */
using Assets.ExternalAssets.DorlaVia.CupSystem.Teams;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.ExternalAssets.DorlaVia.CupSystem.Spider.Display
{
    public class SpiderMatchDisplay : MonoBehaviour 
    {
        public Color BaseColor;
        public Color CurrentColor;
        public Color WinColor;
        public Color LostColor;
        public Image BackgroundImage;
        public Text ScoreText;
        public Image LeftTeamImage;
        public Image RightTeamImage;
        public GameObject LeftTeamSelector;
        public GameObject RightTeamSelector;

        /// <summary>
        /// These coordinates are passed to SpiderSO.GetMatch and must point at an existing match;
        /// otherwise enabling draws nothing.
        /// </summary>
        [Header("Match Link")] 
        public int SeriesIndex = 0;
        public int MatchIndex = 0;

        /// <summary>
        /// Subscribes before the first draw so that no later change is missed; the draw is skipped
        /// when the match cannot be found.
        /// </summary>
        private void OnEnable()
        {
            GetSpiderSO().OnChangeSignal.AddListener(OnSpiderChange);

            ASpiderMatch match = GetSpiderSO().GetMatch(SeriesIndex, MatchIndex);
            if (match != null)
                UpdateData(match);
        }

        /// <summary>
        /// The null check lets the component disable even when the global bracket data is no longer
        /// available.
        /// </summary>
        private void OnDisable()
        {
            if (GetSpiderSO() != null)
                GetSpiderSO().OnChangeSignal.RemoveListener(OnSpiderChange);
        }

        public void UpdateData()
        {
            ASpiderMatch match = GetSpiderSO().GetMatch(SeriesIndex, MatchIndex);
            if (match != null)
                UpdateData(match);
        }

        /// <summary>
        /// Selectors are switched only when their state differs, which avoids redundant SetActive
        /// calls on every refresh.
        /// </summary>
        public void UpdateData(ASpiderMatch match)
        {
            string playerTeam = GetSpiderSO().PlayerTeam;

            if (LeftTeamSelector != null)
            {
                if (match != null && match.Team1ID == playerTeam)
                {
                    if (!LeftTeamSelector.activeSelf)
                        LeftTeamSelector.SetActive(true);
                }
                else
                {
                    if(LeftTeamSelector.activeSelf)
                        LeftTeamSelector.SetActive(false);
                }
            }
            if (RightTeamSelector != null)
            {
                if (match != null && match.Team2ID == playerTeam)
                {
                    if (!RightTeamSelector.activeSelf)
                        RightTeamSelector.SetActive(true);
                }
                else
                {
                    if (RightTeamSelector.activeSelf)
                        RightTeamSelector.SetActive(false);
                }
            }

            // An unplayed match shows "- : -" even if scores were set or generated.
            if (match != null && match.Played)
                ScoreText.text = string.Format("{0} : {1}", match.Team1Score, match.Team2Score);
            else
                ScoreText.text = "- : -";

            TeamDefinition td;
            if (LeftTeamImage != null)
            {
                // The default sprite is used only when the match or the team ID is null; a team ID
                // with no definition leaves the image as it was.
                if (match != null && match.Team1ID != null)
                {
                    td = TeamPresets.GetTeamDefinition(match.Team1ID);
                    if (td != null)
                    {
                        LeftTeamImage.sprite = td.TeamSprite;
                        LeftTeamImage.enabled = true;
                    }
                }
                else if (TeamPresets.GlobalTeamDefinitions.DefaultSprite != null)
                {
                    LeftTeamImage.sprite = TeamPresets.GlobalTeamDefinitions.DefaultSprite;;
                    LeftTeamImage.enabled = true;
                }
                else
                {
                    LeftTeamImage.enabled = false;
                }
            }
            if (RightTeamImage != null)
            {
                if (match != null && match.Team2ID != null)
                {
                    td = TeamPresets.GetTeamDefinition(match.Team2ID);
                    if (td != null)
                    {
                        RightTeamImage.sprite = td.TeamSprite;
                        RightTeamImage.enabled = true;
                    }
                }
                else if (TeamPresets.GlobalTeamDefinitions.DefaultSprite != null)
                {
                    RightTeamImage.sprite = TeamPresets.GlobalTeamDefinitions.DefaultSprite;;
                    RightTeamImage.enabled = true;
                }
                else
                {
                    RightTeamImage.enabled = false;
                }
            }

            // Background colors
            if (match != null && (match.Team1ID == playerTeam || match.Team2ID == playerTeam))
            {
                // A running bracket's current series takes precedence over results. Otherwise the
                // result decides the colour: if the player won 3:1 in series 0 while CurrentSeries
                // is 1, the background is WinColor. A draw or an unplayed match falls back to
                // BaseColor.
                if (SeriesIndex == GetSpiderSO().CurrentSeries && GetSpiderSO().SpiderEnded == false)
                    BackgroundImage.color = CurrentColor;
                else if (match.GetWinner() == playerTeam)
                    BackgroundImage.color = WinColor;
                else if (match.GetLooser() == playerTeam)
                    BackgroundImage.color = LostColor;
                else 
                    BackgroundImage.color = BaseColor;
            }
            else
            {
                BackgroundImage.color = BaseColor;
            }

        }

        /// <summary>
        /// Virtual so that a subclass can draw from another SpiderSO; the base reads the global
        /// data.
        /// </summary>
        protected virtual SpiderSO GetSpiderSO()
        {
            return Scripts.Data.GlobalData.SpiderData;
        }

        private void OnMatchChange(ASpiderMatch match)
        {
            UpdateData(match);
        }

        /// <summary>
        /// The signal carries the whole bracket, so this display's match is fetched again by its
        /// indices.
        /// </summary>
        private void OnSpiderChange(SpiderSO spider)
        {
            UpdateData(spider.GetMatch(SeriesIndex, MatchIndex));
        }
    }
}
