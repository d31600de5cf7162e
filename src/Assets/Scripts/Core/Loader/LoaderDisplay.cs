/*
 * Either element may be left unassigned and is then skipped.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Core.Loader
{
    // Shows the loading progress (0..1) as a filled bar and a percentage.
    public class LoaderDisplay : MonoBehaviour
    {
        public Image ProgressBar;
        public Text PercentageText;

        public void SetPercentage(float percentage)
        {
            // Out-of-range input is clamped first: 0.456 fills the bar to 0.456 and shows 46%; 1.3
            // shows a full bar and 100%.
            percentage = Mathf.Clamp01(percentage);
            if (ProgressBar != null)
            {
                ProgressBar.fillAmount = percentage;
            }
            if (PercentageText != null)
            {
                PercentageText.text = Mathf.RoundToInt(percentage * 100f) + "%";
            }
        }
    }
}
