/*
 * Heyzap advert host on the shared adverts base; at start it only logs that Heyzap is disabled.
 */
using HeyzapAds;
using UnityEngine;

namespace DorlaVia.Adverts.Heyzap
{
	public class HeyzapAdverts : AAdverts
	{
		public string HeyzapPublisherId = "YOUR_HEYZAP_PUBLISHER_ID";

		private void Start()
		{
			Debug.LogError("[Heyzap] is Disabled!");
		}
	}
}
