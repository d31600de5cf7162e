/*
 * Shows progress toward a card's next level as a count with a blue or green fill, or else as a
 * maxed-out state. SetupProgressBar and SetProgressBarToMax each set the count text and max label
 * themselves, so either can follow the other to switch states. Every reference is optional, and
 * null ones are skipped.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Graphic.LeveledCards
{
    public class CardProgressBar : MonoBehaviour
    {
        public Image BlueFill;
        public Image CardsImg;
        public Image GreenFill;        
        public Image GreenArrow;
        public Text CardsCount;
        public Text MaxText;

        // Use this for initialization
        private void Start() {
        }

        // Update is called once per frame
        private void Update() {
        }

        /// <summary>
        /// Shows the green fill and max label and hides the count; BlueFill is left as it was. The
        /// arrow and card icon are hidden only when GreenFill is assigned.
        /// </summary>
        public void SetProgressBarToMax()
        {
            if (GreenFill != null)
            {
                GreenFill.gameObject.SetActive(true);

                if (GreenArrow != null)
                {
                    GreenArrow.gameObject.SetActive(false);
                }
                if (CardsImg!=null)                
                    CardsImg.gameObject.SetActive(false);                
            }

            if (CardsCount != null)
                CardsCount.gameObject.SetActive(false);

            if (MaxText != null)
                MaxText.gameObject.SetActive(true);
        }



        public void SetupProgressBar(int cardsOwned, int cardsToNextLevel) 
        {
            if (MaxText != null)
                MaxText.gameObject.SetActive(false);

            if (CardsCount != null)
                CardsCount.gameObject.SetActive(true);

            // At or past the target, the bar shows green with the arrow instead of a partial blue
            // fill; for example, 12 of 10 takes this branch.
            if (cardsOwned >= cardsToNextLevel)
            {
                if (BlueFill != null)
                {
                    BlueFill.gameObject.SetActive(false);
                }
                if (GreenFill != null)
                {
                    GreenFill.gameObject.SetActive(true);
                }

                if (GreenArrow != null)
                {
                    GreenArrow.gameObject.SetActive(true);
                }
            }
            else
            {
                if (GreenFill != null)
                {
                    GreenFill.gameObject.SetActive(false);
                }
                if (BlueFill != null)
                {
                    BlueFill.gameObject.SetActive(true);
                    // The ratio is clamped to 0..1; for example, 3 of 4 cards gives 0.75.
                    BlueFill.fillAmount = Mathf.Clamp((float)cardsOwned / (float)cardsToNextLevel,0,1);

                    if (CardsImg != null)                    
                        CardsImg.gameObject.SetActive(true);
                    
                }

                if (GreenArrow != null)
                {
                    GreenArrow.gameObject.SetActive(false);
                }
            }

            UpdateText(cardsOwned, cardsToNextLevel);
        }

        void UpdateText(int cardsOwned, int cardsToNextLevel)
        {
            if (CardsCount != null)
            {
                // The counts are printed unclamped, so 12 of 10 reads "12/10".
                CardsCount.text = cardsOwned + "/" + cardsToNextLevel;
            }
        }


    }
}
