/*
 * Empty Ogury advert host that relies entirely on the shared adverts base class.
 */
using UnityEngine;

namespace DorlaVia.Adverts.OguryAdverts
{
	public class OguryAdverts : AAdverts
	{
	}
}
