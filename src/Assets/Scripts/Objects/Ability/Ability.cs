/*
 * Serializable data for one ability: its type, cooldown, strength, duration, whether it affects
 * its user, and the prefabs it spawns. AbilityControllerBase.Initialize fills EffectsPrefabs and
 * overwrites BaseEffectStrength with the user's damage.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Objects.Ability {
    [Serializable]
    public class Ability {
        public AbilityType Type;
        public float CoolDown;
        public float BaseEffectStrength;
        public float Duration;

        public bool SelfEffect;
        internal List<AbilityEffectsPrefabs> EffectsPrefabs;

        public GameObject AbilityPrefab;
        public Sprite ButtonSprite;

        public Ability(AbilityType type = AbilityType.None, float coolDown = 15, float baseEffectStrength = 0,
            float duration = 0,
            bool selfEffect = false) {
            Type = type;
            CoolDown = coolDown;
            Duration = duration;
            BaseEffectStrength = baseEffectStrength;
            SelfEffect = selfEffect;
        }

        /// <summary>
        /// Returns the spawn object of the first entry whose effect matches, or null when none
        /// does; EffectsPrefabs must already be assigned.
        /// </summary>
        public GameObject GetEffectObject(AbilityEffectsTypes effect) {
            int i = EffectsPrefabs.FindIndex(x => x.effect == effect);
            if (i != -1) {
                return EffectsPrefabs[i].objSpawn;
            }
            return null;
        }
    }
}
