/*
 * Hides its game object at start while the player has played fewer than MatchesPlayedRequired
 * matches. When a currency is chosen, the object also stays visible if that balance has reached
 * CurrencyValueRequired. The check runs once in Start, so later progress does not show the object
 * again from here.
 */
using Assets.Scripts.Core.Dough;
using static Assets.Scripts.Data.GlobalData;
using UnityEngine;
using strange.extensions.signal.impl;

namespace Assets.Scripts.Utils
{
    public class ItemDisabler : MonoBehaviour
    {
        public int MatchesPlayedRequired;
        public CurrencyID CurrencyTypeRequired;
        public int CurrencyValueRequired;

        void Start()
        {
            // The enum's default value means no currency condition, so only the match count is
            // checked.
            if (CurrencyTypeRequired == default(CurrencyID))
            {
                CheckStarsCondition();
            }
            else
            {
                CheckCurrencyIDCondition();
            }
        }

        private void CheckCurrencyIDCondition()
        {
            // Either condition keeps the object shown; it is hidden only when both fall short.
            if (StatsData.MatchesPlayed >= MatchesPlayedRequired) return;
            if (Currency.Instance.GetCurrency(CurrencyTypeRequired) >= CurrencyValueRequired) return;
            gameObject.SetActive(false);
        }

        private void CheckStarsCondition()
        {
            if (StatsData.MatchesPlayed >= MatchesPlayedRequired) return;
            gameObject.SetActive(false);
        }

        private void OnCurrencyChange(CurrencyID currencyID, long amount, long difference, Vector3 position)
        {
            if (currencyID == CurrencyTypeRequired && Currency.Instance.GetCurrency(currencyID) > 0
                && !gameObject.activeInHierarchy)
            {
                gameObject.SetActive(true);
            }
        }

    }
}
