/*
 * An AdColony provider that adds nothing to the base component lookup.
 */
using DorlaVia.Adverts;
using UnityEngine;

namespace DorlaVia.Adverts.AdColonyAdverts
{
    public class AdColonyAdverts : AAdverts
    {
    }
}
