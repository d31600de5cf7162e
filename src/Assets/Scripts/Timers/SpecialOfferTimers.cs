/*
 * Raises a shared, lazily created static signal when a consumed timer's ID matches the special
 * offer timer ID from OfferManager. The signal is dispatched only if something has already read
 * OnOfferExpiredSignal.
 */
using Assets.ExternalAssets.DorlaVia.CampaignSystem;
using Assets.Scripts.Core.Timer;
using Assets.Scripts.Data.Offers;
using strange.extensions.signal.impl;
using UnityEngine;


namespace Assets.Scripts.Timers
{
	public class SpecialOfferTimers : AConsumeTimersListener
	{
		private static Signal _offerExpiredSignal;


		public static Signal OnOfferExpiredSignal
		{
			get
			{
				if (_offerExpiredSignal == null)
				{
					_offerExpiredSignal = new Signal();
				}

				return _offerExpiredSignal;
			}
		}


		protected override void OnConsume(TimerInfoSO timer)
		{
			if (timer.ID == OfferManager.SpecialOfferTimerRef.TimerID)
			{
				if (_offerExpiredSignal != null)
				{
					_offerExpiredSignal.Dispatch();
				}
			}
		}
	}
}
