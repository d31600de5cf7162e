/*
 * Shows Hint only if no promo code has been inserted, checked once per enable and not while
 * enabled.
 */
using UnityEngine;
using Assets.Scripts.Core;
using static Assets.Scripts.Data.GlobalData;

namespace Assets.Scripts.Graphic.Hints.ShopHints
{
	public class PromoCodeHintController : MonoBehaviour
	{
		public GameObject Hint;

		private void OnEnable()
		{
			if (null != Hint)
			{
				Hint.SetActive(!ApplicationData.PromoCodeInserted);
			}
		}
	}

}
