/*
 * Empty MiniPlay advert host that takes all of its behaviour from the shared adverts base.
 */
using UnityEngine;

namespace DorlaVia.Adverts.MiniPlay
{
	public class MiniPlayAdverts : AAdverts
	{
	}
}
