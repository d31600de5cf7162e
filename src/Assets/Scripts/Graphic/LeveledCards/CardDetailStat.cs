/*
 * Drives one stat row of a card detail: SetValue prints a number, SetAddition forwards a bonus to
 * a QualityAdditionController, and HighlightStat toggles a highlight image. Each call does nothing
 * when its matching reference is unassigned, so a row may leave parts out.
 */
using Assets.Scripts.Screens.AlbumScreen;
using UnityEngine;
using UnityEngine.UI;


namespace Assets.Scripts.Graphic.LeveledCards
{
    public class CardDetailStat : MonoBehaviour
    {
        public Text Value;
        public QualityAdditionController QualityAddition;
        public Image StatHighlighter;

        // Use this for initialization
        private void Start() {
        }

        // Update is called once per frame
        private void Update() {
        }

        public void SetValue(int val)
        {
            if (Value != null)
            {
                Value.text = val.ToString();
            }
        }

        public void SetAddition(int addition)
        {
            if (QualityAddition != null)
            {
                QualityAddition.SetAddition(addition);
            }
        }
        

        /// <summary>
        /// Passing false hides the highlight, and calling it with no argument shows it.
        /// </summary>
        public void HighlightStat(bool highlight = true)
        {
            if (StatHighlighter != null)
            {
                StatHighlighter.gameObject.SetActive(highlight);
            }
        }
    }
}
