/*
 * Smootherstep easing that maps 0..1 onto 0..1 and is flat at both ends; e.g. 0.5 gives 0.5.
 */
using UnityEngine;

namespace Assets.Scripts.Utils
{
    public class Ease : MonoBehaviour 
    {
        public static float SmoothInOut(float t)
        {
            return t * t * t * ( t * ( 6f * t - 15f ) + 10f );
        }
    }
}
