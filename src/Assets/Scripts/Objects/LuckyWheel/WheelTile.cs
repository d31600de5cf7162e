/*
 * Fills one wheel tile's visuals from its reward entry. SetUp asks the controller for the visual
 * of the reward type and colours the background with it. It then turns on either the count text
 * with the reward's sprite, or an "Nx" multiplier text with a card or spin image, depending on the
 * reward.
 */
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts.Windows.LuckyWheel;
using Assets.Scripts.Data;

namespace Assets.Scripts.Objects.LuckyWheel
{
    public class WheelTile : MonoBehaviour
    {
        public Image Background;
        public Image CurrencyImage;
        public Image CommonCardImage;
        public Image RareCardImage;
        public Image SpinImage;
        public Text TextMultiple;
        public Text TextNumber;

        /// <summary>
        /// Looked up with GetComponent on every access; the setter does nothing.
        /// </summary>
        public RectTransform rectTransform
        {
            get
            {
                return GetComponent<RectTransform>();
            }
            private set
            {

            }
        }
        void Start()
        {

        }
        void Update()
        {
        }
        /// <summary>
        /// Elements are only switched on, never off, so calling this twice on one tile with
        /// different reward types leaves both sets visible. A reward value with no case here gets
        /// only the background colour.
        /// </summary>
        public void SetUp(WheelTileInfo info, LuckyWheelController controller)
        {
            Assets.Scripts.Windows.LuckyWheel.CurrencyVisual visual = controller.GetVisual(info.reward);
            Background.color = visual.BgColor;
            switch (info.reward)
            {
                // Coin, diamond, brick and sheild share one layout: the plain count plus the
                // sprite from the visual.
                case Assets.Scripts.Windows.LuckyWheel.WheelCurrenci.coin:
                    {
                        TextNumber.gameObject.SetActive(true);
                        TextNumber.text = info.count.ToString();                        
                        CurrencyImage.gameObject.SetActive(true);
                        CurrencyImage.sprite = visual.Image;
                        break;
                    }
                case Assets.Scripts.Windows.LuckyWheel.WheelCurrenci.diamond:
                    {
                        TextNumber.gameObject.SetActive(true);
                        TextNumber.text = info.count.ToString();
                        CurrencyImage.gameObject.SetActive(true);
                        CurrencyImage.sprite = visual.Image;
                        break;
                    }
                // Card and spin rewards show the count as a multiplier, so 3 becomes "3x", and
                // they use the image already on the prefab instead of visual.Image.
                case Assets.Scripts.Windows.LuckyWheel.WheelCurrenci.rarecard:
                    {
                        TextMultiple.gameObject.SetActive(true);
                        TextMultiple.text = info.count + "x";
                        RareCardImage.gameObject.SetActive(true);
                        break;
                    }
                case Assets.Scripts.Windows.LuckyWheel.WheelCurrenci.commoncard:
                    {
                        TextMultiple.gameObject.SetActive(true);
                        TextMultiple.text = info.count + "x";
                        CommonCardImage.gameObject.SetActive(true);
                        break;
                    }
                case Assets.Scripts.Windows.LuckyWheel.WheelCurrenci.brick:
                    {
                        TextNumber.gameObject.SetActive(true);
                        TextNumber.text = info.count.ToString();
                        CurrencyImage.gameObject.SetActive(true);
                        CurrencyImage.sprite = visual.Image;
                        break;
                    }
                case Assets.Scripts.Windows.LuckyWheel.WheelCurrenci.sheild:
                    {
                        TextNumber.gameObject.SetActive(true);
                        TextNumber.text = info.count.ToString();
                        CurrencyImage.gameObject.SetActive(true);
                        CurrencyImage.sprite = visual.Image;
                        break;

                    }
                case Assets.Scripts.Windows.LuckyWheel.WheelCurrenci.spin:
                    {
                        TextMultiple.gameObject.SetActive(true);
                        TextMultiple.text = info.count + "x";
                        SpinImage.gameObject.SetActive(true);
                        break;
                    }
            }
        }
    }
}
