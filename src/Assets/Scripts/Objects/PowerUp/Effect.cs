/*
 * Serializable data for one power-up effect: its type, a probability weight, strength, duration,
 * whether it targets its user, shield interaction and two icons.
 */
using System;
using UnityEngine;

namespace Assets.Scripts.Objects.PowerUp
{
    [Serializable]
    public class Effect
    {
        public EffectType Type;
        public float ProbabilityWeight;
        public float EffectStrength;
        public float Duration;
        public bool SelfEffect;
        public bool NegatedByShield;
        public Sprite IconSprite;
        public Sprite OverlayIconSprite;

        /// <summary>
        /// The constructor leaves NegatedByShield false and both sprites null. Those are set only
        /// by direct assignment.
        /// </summary>
        public Effect(
            EffectType type = EffectType.None,
            float probabilityWeight = 1.0f,
            float effectStrength = 0.0f,
            float duration = 0.0f,
            bool selfEffect = false)
        {
            Type = type;
            ProbabilityWeight = probabilityWeight;
            Duration = duration;
            EffectStrength = effectStrength;
            SelfEffect = selfEffect;
        }
    }
}
