/*
 * Shows one final placing of the bracket: either a fixed place from 1 to 4, or the place reached
 * by the player's team or a configured team. While enabled, it listens to the SpiderSO change
 * signal and recomputes everything on each dispatch. The team and its place are resolved only once
 * SpiderEnded is true. Before that, a fixed-place display shows just its number, and a team
 * display has place 0 and no team. UpdateData feeds the resulting place and team into the
 * selector, texts, sprite and background, and finally into UpdateReward, which subclasses can
 * override.
 */
using Assets.ExternalAssets.DorlaVia.CupSystem.Spider;
using Assets.ExternalAssets.DorlaVia.CupSystem.Teams;
using Assets.ExternalAssets.DorlaVia.EditorUtils.EditorAtributes;
using Assets.Scripts.Core.Dough.View;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.ExternalAssets.DorlaVia.CupSystem.Spider.Display
{
    public class SpiderPositionDisplay : MonoBehaviour 
    {
        public Color BaseColor;
        public Color SelectedColor;
        public Image BackgroundImage;
        public Text PositionText;
        public Text TeamNameText;
        public Image TeamImage;
        public GameObject TeamSelector;
        public GameObject RewardGO;
        public CurrencyDisplay RewardCurrencyDisplay;
        public GameObject DisplayRootGameObject;

        /// <summary>
        /// Used only when DisplayTeamInstead is false. The Range attribute limits the inspector,
        /// but any value outside 1 to 4 throws once the bracket has ended.
        /// </summary>
        [Header("Setup")] 
        [Range(1, 4)]
        public int SpiderPosition = 1;

        [Space(10)]
        public bool DisplayTeamInstead;
        [ConditionalHide("DisplayTeamInstead")]
        public bool DisplayCustomTeam;
        [ConditionalHide("DisplayTeamInstead", "DisplayCustomTeam")]
        public string TeamID;
        /// <summary>
        /// In team mode the root is hidden when the place is below this value. With 4, places 1 to
        /// 3 are hidden, and so is place 0, meaning the bracket has not ended.
        /// </summary>
        [ConditionalHide("DisplayTeamInstead", "DisplayCustomTeam")]
        public int HideWhenPositionLessThen = 4;

        /// <summary>
        /// Subscribes before the first draw so that no later change is missed.
        /// </summary>
        private void OnEnable()
        {
            GetSpiderSO().OnChangeSignal.AddListener(OnSpiderChange);

            UpdateData();
        }

        private void OnDisable()
        {
            if (GetSpiderSO() != null)
                GetSpiderSO().OnChangeSignal.RemoveListener(OnSpiderChange);
        }

        public void UpdateData()
        {
            if (GetSpiderSO() == null)
                return;

            string teamID = null;
            int position = 0;
            if (GetSpiderSO().SpiderEnded)
            {
                if (DisplayTeamInstead == false)
                {
                    switch (SpiderPosition)
                    {
                        case 1:
                            teamID = GetSpiderSO().GetTeamAtFirstPlace();
                            position = SpiderPosition;
                            break;
                        case 2:
                            teamID = GetSpiderSO().GetTeamAtSecondPlace();
                            position = SpiderPosition;
                            break;
                        case 3:
                            teamID = GetSpiderSO().GetTeamAtThirdPlace();
                            position = SpiderPosition;
                            break;
                        case 4:
                            teamID = GetSpiderSO().GetTeamAtFourthPlace();
                            position = SpiderPosition;
                            break;
                        default:
                            throw new System.Exception("[SpiderPositionDisplay] Position outside interval [1-4] not implemented!");
                    }
                }
                else
                {
                    // Uses the configured TeamID when DisplayCustomTeam is set, otherwise the
                    // player's team; GetTeamPlace supplies the place shown.
                    teamID = DisplayCustomTeam ? TeamID : GetSpiderSO().PlayerTeam;
                    position = GetSpiderSO().GetTeamPlace(teamID);
                }
            }
            else if(DisplayTeamInstead == false)
            {
                // Before the end, a fixed-place display shows its number with no team, while team
                // mode keeps position 0 and a null teamID.
                position = SpiderPosition;
            }

            // Place 2 gives "2."; 0 or any negative place gives "-".
            string placeTxt = position > 0 ? position + "." : "-";

            // DisplayTeamInstead
            if (DisplayTeamInstead)
            {
                // Falls back to this component's own object. Hiding that object triggers
                // OnDisable, which drops the subscription until something re-enables it.
                GameObject rootGO = DisplayRootGameObject != null ? DisplayRootGameObject : gameObject;

                // Hide uninteresting positions (below threshold)
                if (position < HideWhenPositionLessThen)
                    rootGO.SetActive(false);
                else // But turn it on if it's an interesting position 
                    rootGO.SetActive(true);
            }


            TeamDefinition td = null;

            // The definition is looked up only when a team was resolved; otherwise the name is
            // cleared and the default sprite is used.
            if (teamID != null)
                td = TeamPresets.GetTeamDefinition(teamID);

            // TeamSelector
            if (TeamSelector != null)
            {
                // The selector marks the player's team only; it stays off while no team is
                // resolved.
                if (teamID != null && GetSpiderSO().PlayerTeam == teamID)
                {
                    if (TeamSelector.activeSelf == false)
                        TeamSelector.SetActive(true);
                }
                else
                {
                    if(TeamSelector.activeSelf)
                        TeamSelector.SetActive(false);
                }
            }

            if (PositionText != null)
                PositionText.text = placeTxt;

            if (TeamNameText != null)
            {
                // The name comes from the definition's translation term, so it follows the active
                // language.
                if (td != null)
                    TeamNameText.text = td.NameTerm.GetTranslation();
                else
                    TeamNameText.text = string.Empty;
            }

            if (TeamImage != null)
            {
                // A team without a definition falls back to the default sprite here, and the image
                // is hidden when no default exists.
                if (td != null)
                {
                    TeamImage.sprite = td.TeamSprite;
                    TeamImage.enabled = true;
                }
                else if (TeamPresets.GlobalTeamDefinitions.DefaultSprite != null)
                {
                    TeamImage.sprite = TeamPresets.GlobalTeamDefinitions.DefaultSprite;
                    TeamImage.enabled = true;
                }
                else
                {
                    TeamImage.enabled = false;
                }
            }

            // Background colors
            if (BackgroundImage != null)
            {
                // The highlight applies only after the bracket has ended, so a null teamID before
                // the end never selects it.
                if (GetSpiderSO().PlayerTeam == teamID && GetSpiderSO().SpiderEnded)
                    BackgroundImage.color = SelectedColor;
                else
                    BackgroundImage.color = BaseColor;
            }

            UpdateReward(position, teamID);
        }

        /// <summary>
        /// The base only hides RewardGO and ignores the place and team it receives; overrides get
        /// the values computed in UpdateData.
        /// </summary>
        protected virtual void UpdateReward(int position, string finalTeamID)
        {
            if (RewardGO != null)
            {
                RewardGO.SetActive(false);
            }
        }

        /// <summary>
        /// Virtual so that a subclass can supply another SpiderSO; the base reads the global data.
        /// </summary>
        protected virtual SpiderSO GetSpiderSO()
        {
            return Scripts.Data.GlobalData.SpiderData;   
        }
        
        /// <summary>
        /// The signal's payload is ignored; UpdateData reads the bracket again through GetSpiderSO.
        /// </summary>
        private void OnSpiderChange(SpiderSO spider)
        {
            UpdateData();
        }
    }
}
