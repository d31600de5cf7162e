/*
 * Shows Hint once the free chest timer has expired, rechecked on enable and on every free chest
 * change signal.
 */
using UnityEngine;
using Assets.Scripts.Core;
using Assets.Scripts.Core.Timer;
using Assets.Scripts.Timers;

namespace Assets.Scripts.Graphic.Hints.ShopHints
{
	public class ShopChestHintController : MonoBehaviour
	{
		public GameObject Hint;

		private void OnEnable()
		{
			SetStatus();
			FreeChestTimer.OnFreeChestChange.AddListener(SetStatus);
		}

		private void OnDisable()
		{
			FreeChestTimer.OnFreeChestChange.RemoveListener(SetStatus);
		}

		private bool ConditionsCheck()
		{
			TimerManager tm = TimerManager.Instance;
			// Only expiry counts, so a timer that is still running hides the hint.
			if (tm.tm.IsTimerExpired(FreeChestTimer.Timer1ID))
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
