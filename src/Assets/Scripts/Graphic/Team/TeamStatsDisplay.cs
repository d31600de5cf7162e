using Assets.Scripts.Screens.AlbumScreen;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Graphic.Team
{
    // The team's values by position, with the additions a change would bring.
    public class TeamStatsDisplay : MonoBehaviour
    {
        public Text AttackText;
        public Text MidfieldText;
        public Text DefendText;
        public Text GoalKeepText;
        public Text OverallText;
        public QualityAdditionController[] Additions;

        private int _overallValue;

        public void UpdateValues(int attack, int midfield, int defend, int goalKeep)
        {
            SetText(AttackText, attack);
            SetText(MidfieldText, midfield);
            SetText(DefendText, defend);
            SetText(GoalKeepText, goalKeep);
            _overallValue = (attack + midfield + defend + goalKeep) / 4;
            SetText(OverallText, _overallValue);
        }

        // Shows the overall value (the average of the four) with an addition on top.
        public void AdjustOverallValue(int addition)
        {
            SetText(OverallText, _overallValue + addition);
        }

        public void HideAllAdditions()
        {
            if (Additions == null)
            {
                return;
            }
            foreach (var addition in Additions)
            {
                if (addition != null)
                {
                    addition.gameObject.SetActive(false);
                }
            }
        }

        private static void SetText(Text text, int value)
        {
            if (text != null)
            {
                text.text = value.ToString();
            }
        }
    }
}
