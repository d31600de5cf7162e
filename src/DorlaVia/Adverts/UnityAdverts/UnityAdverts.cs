/*
 * Declares UnityAdverts as an AAdverts type; its constructor adds no code.
 */
using UnityEngine;
using UnityEngine.Advertisements;

namespace DorlaVia.Adverts.UnityAdverts 
{
    public class UnityAdverts : AAdverts
    {
        //---- FUNCTIONS ----
        public UnityAdverts()
        {
         
        }
}
}
