/*
 * Serializable class with no fields or behaviour.
 */
using System;

namespace Assets.Scripts.Core.Graphic
{
    [Serializable]
    public class WeightedProbabilityColor
    {
    }
}
