/*
 * Shows Hint while the free offer can be claimed, rechecked on enable, when the offer timer is
 * found expired and when the offer is obtained.
 */
using UnityEngine;
using Assets.Scripts.Core;
using Assets.Scripts.Core.Timer;
using Assets.Scripts.Timers;
using Assets.Scripts.Data;

namespace Assets.Scripts.Graphic.Hints.ShopHints
{
	public class ShopCoinsHintController : MonoBehaviour
	{
		public GameObject Hint;

		private void OnEnable()
		{
			SetStatus();
			ConsumedTimersChecker.OnFreeOfferTimerExpired.AddListener(SetStatus);
			FreeOfferTimerController.OnFreeOfferObtained.AddListener(SetStatus);
		}

		private void OnDisable()
		{
			ConsumedTimersChecker.OnFreeOfferTimerExpired.RemoveListener(SetStatus);
			FreeOfferTimerController.OnFreeOfferObtained.RemoveListener(SetStatus);
		}

		private bool ConditionsCheck()
		{
			TimerManager tm = TimerManager.Instance;
			// The hint shows if the timer has expired or is not running; it hides only while the
			// timer runs and has not yet expired.
			if (tm.tm.IsTimerExpired(FreeOfferTimerController.FreeOfferTimerID)
			|| !tm.tm.IsTimerRunning(FreeOfferTimerController.FreeOfferTimerID))
			{
				return true;
			}
			return false;
		}

		private void SetStatus()
		{
			if (null != Hint)
			{
				Hint.SetActive(ConditionsCheck());
			}
		}
	}
}
