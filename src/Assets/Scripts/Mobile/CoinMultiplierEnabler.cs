/*
 * Holds a list of coin multiplier purchasers assigned in the inspector and loops over its count on
 * enable, so the list must be assigned before the object is enabled.
 */
using System.Collections.Generic;
using static Assets.Scripts.Data.GlobalData;
using UnityEngine;

namespace Assets.Scripts.Mobile
{
    public class CoinMultiplierEnabler:MonoBehaviour
    {
        public List<CoinMultiplierPurchaser> CoinMultipliers; 

        private void OnEnable()
        {
            for (var i = 0; i < CoinMultipliers.Count; i++)
            {
            }
        }

    }
}
