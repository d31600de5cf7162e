/*
 * Shows a signed number in the Text on the same object, coloured by its sign, and hides the object
 * when the number is zero.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Screens.AlbumScreen
{
    [RequireComponent(typeof(Text))]
    public class QualityAdditionController : MonoBehaviour
    {
        public Color ColorPlus;
        public Color ColorMinus;
        
        [Space(5)]
        private Text _qualityAdditionText;

        private void Awake()
        {
            _qualityAdditionText = GetComponent<Text>();
        }

        /// <summary>
        /// Example: 3 shows "+3" in ColorPlus, while -2 shows "-2" in ColorMinus because
        /// int.ToString already includes the minus sign.
        /// </summary>
        public void SetAddition(int addition)
        {
            if (addition == 0)
            {
                gameObject.SetActive(false);
                return;
            }
            gameObject.SetActive(true);
            if (addition > 0)
            {
                _qualityAdditionText.color = ColorPlus;
                _qualityAdditionText.text = "+" + addition;
            }
            else
            {
                _qualityAdditionText.color = ColorMinus;
                _qualityAdditionText.text = addition.ToString();
            }
        }
    }
}
