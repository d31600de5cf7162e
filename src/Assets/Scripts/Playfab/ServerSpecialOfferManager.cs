using System;
using System.Collections.Generic;
using Assets.Scripts.Core;

namespace Assets.Scripts.Playfab
{
    // Holds the special offers the server currently grants; an offer leaves the list when its timer runs out.
    public class ServerSpecialOfferManager : Singleton<ServerSpecialOfferManager>
    {
        [Serializable]
        public class ServerSpecialOffer
        {
            [Serializable]
            public class OfferPrice
            {
                public float To;
            }

            public string ID;
            public int CoinMultiplier;
            // Hours.
            public int EffectDuration;
            public OfferPrice Price;
        }

        public List<ServerSpecialOffer> SpecialOffers = new List<ServerSpecialOffer>();

        public void RemoveSpecialOfferFromList(string id)
        {
            SpecialOffers.RemoveAll(offer => offer.ID == id);
        }
    }
}
