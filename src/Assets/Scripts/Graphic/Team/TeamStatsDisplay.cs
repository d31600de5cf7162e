/*
 * Writes the four position values into their Text fields and drives the addition markers.
 * AdjustOverallValue gives every marker the same addition, and HideAllAdditions deactivates them
 * all.
 */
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
        public QualityAdditionController[] Additions;

        public void UpdateValues(int attack, int midfield, int defend, int goalKeep)
        {
            SetText(AttackText, attack);
            SetText(MidfieldText, midfield);
            SetText(DefendText, defend);
            SetText(GoalKeepText, goalKeep);
        }

        // Shows the addition on each of the team's values.
        public void AdjustOverallValue(int addition)
        {
            foreach (var shown in Additions)
            {
                shown.SetAddition(addition);
            }
        }

        public void HideAllAdditions()
        {
            // HideAllAdditions does nothing when no array is set, and it passes over unassigned
            // entries.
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
            // An unassigned Text is skipped, so a display can show only some of the four values.
            if (text != null)
            {
                text.text = value.ToString();
            }
        }
    }
}
