/*
 * Shows one star requirement as localized text. It picks the localization term that fits the
 * requirement kind. For the goal and elimination kinds, it first writes paramValue into the
 * parameter named ParamID so the text can show the number. If a toggle display is assigned, the
 * completed flag sets its state.
 */
using System;
using static Assets.ExternalAssets.DorlaVia.CampaignSystem.SoccerSystem.StarRequirement;
using Assets.Scripts.Core.Graphic;
using Assets.Scripts.Utils.I2Utils;
using I2.Loc;
using UnityEngine;

namespace Assets.Scripts.Screens.LevelScreen
{
    public class StarRequirementDisplay : MonoBehaviour
    {
        public ToggleDisplays ToggleDisplays;

        public Localize Localize;
        public LocalizationParamsManager LocalizationParamsManager;

        public I2TermSelector WinTerm;
        public I2TermSelector MinGoalsTerm;
        public I2TermSelector OpponentGoalsTerm;
        public I2TermSelector MaxPlayersEliminated;

        public string ParamID;

        public void Setup(Requirement requirement, string paramValue, bool completed)
        {
            switch (requirement)
            {
                // Win carries no number, so unlike the other cases it leaves the ParamID parameter
                // untouched.
                case Requirement.Win:
                    Localize.Term = WinTerm.Term;
                    if (ToggleDisplays != null)
                    {
                        // ToggleDisplays is optional; when it is null, completion is simply not
                        // shown.
                        ToggleDisplays.SetState(completed);
                    }
                    break;
                case Requirement.MinScoredGoals:
                    // The value is stored under ParamID, so the selected term's text must use a
                    // parameter with that same name to show it.
                    LocalizationParamsManager.SetParameterValue(ParamID, paramValue, true);
                    Localize.Term = MinGoalsTerm.Term;
                    if (ToggleDisplays != null)
                    {
                        ToggleDisplays.SetState(completed);
                    }
                    break;
                case Requirement.MaxOpponentGoals:
                    LocalizationParamsManager.SetParameterValue(ParamID, paramValue, true);
                    Localize.Term = OpponentGoalsTerm.Term;
                    if (ToggleDisplays != null)
                    {
                        ToggleDisplays.SetState(completed);
                    }
                    break;
                case Requirement.MaxPlayersEliminated:
                    LocalizationParamsManager.SetParameterValue(ParamID, paramValue, true);
                    Localize.Term = MaxPlayersEliminated.Term;
                    if (ToggleDisplays != null)
                    {
                        ToggleDisplays.SetState(completed);
                    }
                    break;
                default:
                    // Any requirement value outside the four handled kinds throws, rather than
                    // leaving the text from an earlier setup on screen.
                    throw new ArgumentOutOfRangeException(nameof(requirement));
            }
        }
    }
}
