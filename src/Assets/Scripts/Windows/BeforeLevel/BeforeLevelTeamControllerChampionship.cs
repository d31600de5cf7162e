/*
 * Championship variant of the before-level team controller, where refreshing team stats only
 * shifts the overall value by QualityAddition.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Assets.Scripts.Data;
using Assets.Scripts.Objects.LeveledCards;
using Assets.Scripts.Objects.LeveledCards.Presets;


namespace Assets.Scripts.Windows.BeforeLevel
{
    public class BeforeLevelTeamControllerChampionship : BeforeLevelTeamController {
        public int ArtificialQuality = -1;

        public BeforeLevelTeamControllerChampionship () : base () {
        }

        public override void UpdateTeamStats () {
            // Without TeamStats the update does nothing.
            if (TeamStats != null) {
                TeamStats.AdjustOverallValue (QualityAddition);
            }
        }
    }
}
