/*
 * Shows one currency amount in a UI Text, with an icon, colours and an optional prefix and suffix
 * taken from inspector settings. The amount setters format the number and pass it to
 * SetCurrencyText, which adds the prefix and suffix; when given a currency, they first call
 * UpdateGraphic to pick the sprite and colours from that currency's definition. SetPriceToFree
 * hands the text to the localization component to show the free term, and SetCurrencyText takes it
 * back by disabling that component. GetFormatedValue builds the same string as SetCurrency without
 * touching the UI.
 */
using System.Text;
using Assets.Scripts.Core.Helpers;
using Assets.Scripts.Utils.I2Utils;
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Core.Dough.View
{
    public class CurrencyDisplay : MonoBehaviour
    {
        #region Settings

        public bool UpdateTextColor;
        public bool UpdateBkgColor;
        public I2TermSelector FreeTerm;

        public bool UpdateIcon = true;

        [Space(10)]
        public bool UseTextAdditions;
        public string Prefix;
        public string Sufix;

        [Space(10)]
        public CurrencyDefinition.SpriteSize SpriteSize = CurrencyDefinition.SpriteSize.Normal;

        public bool UsePresetFormat = true;

        #endregion Settings

        #region Containers

        [Space(10)]
        public Text TextField;

        public Localize TextFieldLoc;
        public Image CurrencyImage;
        public Image Background;

        #endregion Containers

        #region Properties

        /// <summary>
        /// One builder is shared by every display; each use resets its length first, so a call
        /// never sees text left over from another display.
        /// </summary>
        private static StringBuilder _stringBuilder = new StringBuilder(15);

        #endregion Properties

        #region Variables

        /// <summary>
        /// Only the SetCurrency overloads write this; the Amount setter ignores assignments.
        /// </summary>
        private long _amount;
        
        #endregion Variables
        
        public CurrencyID CurrentCurrencyID
        {
            get { return _currentCurrencyID; }
            // Assigning the currency only refreshes the icon and colours; the text keeps its
            // previous amount.
            set
            {
                _currentCurrencyID = value;
                UpdateGraphic(value);
            }
        }

        protected CurrencyID _currentCurrencyID;

        public long Amount
        {
            get { return _amount; }
            private set { }
        }

        public virtual void SetCurrency(long amount)
        {
            string text;
            if (UsePresetFormat)
            {
                text = FormatHelper.FormatLargeNumber(amount);
            }
            else
            {
                text = amount.ToString();
            }

            _amount = amount;

            SetCurrencyText(text);
        }

        public void SetCurrencyText(string text)
        {
            // Disabled so the Localize component does not replace the number with its term, for
            // example after SetPriceToFree has enabled it.
            if(TextFieldLoc != null)
                TextFieldLoc.enabled = false;
            // With Prefix "+", Sufix " coins" and text "1500", the field shows "+1500 coins"; an
            // empty prefix or suffix is simply skipped.
            if (UseTextAdditions)
            {
                _stringBuilder.Length = 0;
                if (!string.IsNullOrEmpty(Prefix))
                {
                    _stringBuilder.Append(Prefix);
                }

                _stringBuilder.Append(text);

                if (!string.IsNullOrEmpty(Sufix))
                {
                    _stringBuilder.Append(Sufix);
                }

                TextField.text = _stringBuilder.ToString();
            }
            else
            {
                TextField.text = text;
            }
        }
        
        public void SetCurrencyText(CurrencyID currencyID, string text)
        {
            UpdateGraphic(currencyID);
            SetCurrencyText(text);
        }

        public void SetCurrencyText(CurrencyID currencyID, string text, Color overrideTextColor)
        {
            UpdateGraphic(currencyID);
            SetCurrencyText(text);
            // Set after UpdateGraphic so this colour wins over the definition's TextColor.
            TextField.color = overrideTextColor;
        }

        public virtual void SetCurrency(CurrencyID currencyID, long amount)
        {
            if (UsePresetFormat)
            {
                SetCurrencyText(currencyID, FormatHelper.FormatLargeNumber(amount));
            }
            else
            {
                SetCurrencyText(currencyID, amount.ToString());
            }

            // The amount is stored only after the text is set; calling SetCurrencyText directly
            // leaves Amount unchanged.
            _amount = amount;
        }

        public virtual void SetCurrency(CurrencyID currencyID, long amount, Color overrideTextColor)
        {
            if (UsePresetFormat)
            {
                SetCurrencyText(currencyID, FormatHelper.FormatLargeNumber(amount), overrideTextColor);
            }
            else
            {
                SetCurrencyText(currencyID, amount.ToString(), overrideTextColor);
            }

            _amount = amount;
        }

        public void SetCurrency(CurrencyAmount currencyAmount)
        {
            // SetCurrency(CurrencyID, long) is virtual, so a subclass override also runs for these
            // CurrencyAmount overloads.
            SetCurrency(currencyAmount.ID, currencyAmount.Value);
        }

        public void SetCurrency(CurrencyAmount currencyAmount, Color overrideTextColor)
        {
            SetCurrency(currencyAmount.ID, currencyAmount.Value, overrideTextColor);
        }

        public string GetFormatedValue(long amount)
        {
            string text;
            if (UsePresetFormat)
            {
                text = FormatHelper.FormatLargeNumber(amount);
            }
            else
            {
                text = amount.ToString();
            }

            if (UseTextAdditions)
            {
                _stringBuilder.Length = 0;
                if (!string.IsNullOrEmpty(Prefix))
                {
                    _stringBuilder.Append(Prefix);
                }

                _stringBuilder.Append(text);

                if (!string.IsNullOrEmpty(Sufix))
                {
                    _stringBuilder.Append(Sufix);
                }

                return _stringBuilder.ToString();
            }
            
            return text;
        }
        
        public void SetPriceToFree()
        {
            if (TextFieldLoc != null)
            {
                TextFieldLoc.enabled = true;

                // FreeTerm must be assigned whenever TextFieldLoc is set, since its Term is read
                // here.
                TextFieldLoc.Term = FreeTerm.Term;
            }

            // The icon stays hidden until a later UpdateGraphic with a known currency enables it
            // again.
            if (CurrencyImage != null)
                CurrencyImage.enabled = false;
        }

        protected virtual void UpdateGraphic(CurrencyID currencyID)
        {
            _currentCurrencyID = currencyID;
            
            CurrencyDefinition currencyDefinition = Currency.Instance.GetCurrencyDefinition(currencyID);

            if (currencyDefinition != null)
            {
                if (UpdateIcon && CurrencyImage != null)
                {
                    Sprite sprite = currencyDefinition.GetSprite(SpriteSize);
                    // A missing sprite keeps the previous one, but the image is still shown.
                    if (sprite != null)
                        CurrencyImage.sprite = sprite;
                    CurrencyImage.enabled = true;
                    CurrencyImage.gameObject.SetActive(true);
                }

                if (UpdateTextColor)
                    TextField.color = currencyDefinition.TextColor;
                if (UpdateBkgColor)
                    if (Background != null)
                        Background.color = currencyDefinition.BackgroundColor;
            }
            else
            {
                // An unknown currency only hides the icon; the text and background colours keep
                // their previous values.
                if (CurrencyImage != null)
                {
                    CurrencyImage.enabled = false;
                }
            }
        }
    }
}
