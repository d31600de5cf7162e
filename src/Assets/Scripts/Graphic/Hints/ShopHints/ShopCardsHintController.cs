/*
 * Shows Hint while the free card has not been taken, checked on enable and again whenever offers
 * are updated.
 */
using UnityEngine;
using Assets.Scripts.Core;
using Assets.Scripts.Data.Offers;
using static Assets.Scripts.Data.GlobalData;

namespace Assets.Scripts.Graphic.Hints.ShopHints
{
	public class ShopCardsHintController : MonoBehaviour
	{
		public GameObject Hint;

		private void OnEnable()
		{
			SetStatus();
			// OfferManager.Instance must already exist when this enables.
			OfferManager.Instance.SignalOnUpdateOffers.AddListener(SetStatus);
		}

		private void OnDisable()
		{
			OfferManager.Instance.SignalOnUpdateOffers.RemoveListener(SetStatus);
		}

		private void SetStatus()
		{
			if (null != Hint)
			{
				Hint.SetActive(!ApplicationData.FreeCardGot);
			}
		}
	}
}
