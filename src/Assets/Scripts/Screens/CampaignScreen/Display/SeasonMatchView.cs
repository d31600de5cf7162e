using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Screens.CampaignScreen.Display
{
    /// <summary>
    /// The parts of a season's match button: the button, its background and its level number.
    /// </summary>
    public class SeasonMatchView : MonoBehaviour
    {
        public Button Button;
        public MatchBackgrounDisplay Background;
        public Text LevelText;
    }
}
