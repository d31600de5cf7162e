/*
 * Abstract asset base whose subclasses decide, through CheckCondition, whether something holds.
 */
using UnityEngine;

namespace Assets.Scripts.Data.Offers
{
    public abstract class OfferCondition : ScriptableObject
    {
        public abstract bool CheckCondition();
    }
}
