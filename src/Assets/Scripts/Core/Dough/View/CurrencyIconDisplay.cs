using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Core.Dough.View
{
    /// <summary>
    /// Shows the icon of a currency from its definition; hidden for a currency with none.
    /// </summary>
    public class CurrencyIconDisplay : MonoBehaviour
    {
        #region Settings

        public Image Icon;
        public CurrencyDefinition.SpriteSize SpriteSize = CurrencyDefinition.SpriteSize.Normal;

        #endregion Settings

        public void SetCurrency(CurrencyID currencyID)
        {
            CurrencyDefinition definition = Currency.Instance.GetCurrencyDefinition(currencyID);
            Sprite sprite = definition != null ? definition.GetSprite(SpriteSize) : null;
            if (sprite != null)
            {
                Icon.sprite = sprite;
            }
            Icon.enabled = sprite != null;
        }
    }
}
