/*
 * Shows a briefcase hint while the app has been opened fewer than 20 times and the briefcase is
 * still locked. If the selected currency is already above zero, the Animator's Created flag is set
 * at once; otherwise the hint waits for a change in that currency. A hint-disappear signal clears
 * Created and fires Destroy.
 */
using UnityEngine;
using static Assets.Scripts.Data.GlobalData;
using Assets.Scripts.Core.Dough;

namespace Assets.Scripts.Graphic.Hints
{
	public class OpenBriefcaseHintController : MonoBehaviour
	{

		public CurrencyID SelectedCurrency;

		private void OnEnable()
		{
			// When this fails, the object deactivates itself, so OnDisable runs and removes
			// listeners that were never added.
			if (ApplicationData.AppOpenCount < HintConstants.NumOfAppStartsActive && !HintsData.BriefcaseUnlocked)
			{
				if (IsBriefcaseAvailable())
				{
					ActivateHint();
				}
				else if (null != Currency.Instance)
				{
					// Any change event for the selected currency activates the hint, even one that
					// lowers it.
					Currency.Instance.SignalOnCurrencyChange.AddListener(OnCurrencyChange);
				}
				HintsData.OnHintDissapearSignal.AddListener(DeactivateHint);
			}
			else
			{
				this.gameObject.SetActive(false);
			}
		}

		private void OnDisable()
		{
			HintsData.OnHintDissapearSignal.RemoveListener(DeactivateHint);
			if (null != Currency.Instance)
				Currency.Instance.SignalOnCurrencyChange.RemoveListener(OnCurrencyChange);
		}

		private void OnCurrencyChange(CurrencyID currencyID, long amount, long difference, Vector3 position)
		{
			if (currencyID == SelectedCurrency)
			{
				ActivateHint();
			}
		}

		private bool IsBriefcaseAvailable()
		{
			Currency currency = Currency.Instance;
			if (null != currency)
			{
				return currency.GetCurrency(SelectedCurrency) > 0;
			}
			return false;
		}

		private void ActivateHint()
		{
			GetComponent<Animator>().SetBool("Created", true);
		}

		private void DeactivateHint()
		{
			GetComponent<Animator>().SetBool("Created", false);
			GetComponent<Animator>().SetTrigger("Destroy");
		}
	}
}
