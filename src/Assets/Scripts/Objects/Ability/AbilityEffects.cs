/*
 * Lists ability effect kinds, valued 0 to 10, and defines a serializable struct that pairs an
 * effect kind with a GameObject to spawn and an AudioClip.
 */
using UnityEngine;

namespace Assets.Scripts.Objects.Ability
{
    public enum AbilityEffectsTypes:int
    {
        None = 0,
        Damage = 1,
        ApplyForce = 2,
        Stun = 3,
        FlyAway = 4,
        Spawn = 5,
        Shrink = 6,
        DamageBig = 7,
        DamageOverTime = 8,
        DamageSmall = 9,
        DamageNull =10
    }
    /// <summary>
    /// Serializable lets Unity show and store these fields in the inspector, for example in arrays
    /// on components.
    /// </summary>
    [System.Serializable]
    public struct AbilityEffectsPrefabs
    {
        public AbilityEffectsTypes effect;
        public GameObject objSpawn;
        public AudioClip effectAudio;
    }
}
