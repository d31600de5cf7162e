using UnityEngine.UI;

namespace Assets.Scripts.Core.Dough.View
{
    /// <summary>
    /// A CurrencyDisplay with a second text for the amount that is added to it ("+5x").
    /// </summary>
    public class CurrencyAdditionDisplay : CurrencyDisplay
    {
        #region Containers

        public Text AdditionText;

        #endregion Containers

        public void SetCurrencyAddition(int addition)
        {
            AdditionText.text = (addition > 0 ? "+" : string.Empty) + GetFormatedValue(addition);
            AdditionText.gameObject.SetActive(addition != 0);
        }
    }
}
