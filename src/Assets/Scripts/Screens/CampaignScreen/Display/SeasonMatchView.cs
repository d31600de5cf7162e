using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Screens.CampaignScreen.Display
{
    public class SeasonMatchView : MonoBehaviour
    {
        public Button Button;
        public MatchBackgrounDisplay Background;
        public Text LevelText;
    }
}
