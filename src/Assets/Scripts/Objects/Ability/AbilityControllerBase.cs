/*
 * Base for ability objects spawned for a player. Initialize binds an Ability, the match and the
 * user, and works out the user's side; subclasses use these in their enable and disable handlers.
 * Subclass OnEnable methods check AbilitySetup and Origin, so enabling before Initialize does
 * nothing.
 */
using Assets.Scripts.Core.ExtensionMethods;
using UnityEngine;

namespace Assets.Scripts.Objects.Ability {
    public abstract class AbilityControllerBase : MonoBehaviour {
        internal Ability AbilitySetup;

        protected Assets.Scripts.SoccerMatchManager.MatchManager MatchManager;
        protected Player.PlayerController Origin;

        protected bool RightPlayer;

        public AbilityEffectsPrefabs[] Effects;
        public float Duration = 3.5f;
        public AudioClip StartSound;

        protected abstract void OnEnable();
        protected abstract void OnDisable();

        public virtual void Initialize(Ability abilitySetup, Assets.Scripts.SoccerMatchManager.MatchManager mm, Player.PlayerController origin) {
            AbilitySetup = abilitySetup;
            // Initialize writes into the passed Ability: its effect prefabs become a copy of this
            // object's Effects, and its strength becomes the user's Damage.
            AbilitySetup.EffectsPrefabs = new System.Collections.Generic.List<AbilityEffectsPrefabs>(Effects);

            AbilitySetup.BaseEffectStrength = origin.Damage;
            
            MatchManager = mm;
            Origin = origin;

            // The side is found by comparing the user with the match's right player controller.
            // For the left player, X scale is negated (1 becomes -1), so each call on the same
            // object flips it again.
            RightPlayer = Origin.Equals(MatchManager.PlayerRightController);
            if (!RightPlayer) {
                transform.localScale = transform.localScale.WithX(-transform.localScale.x);
            }
        }

        protected virtual void SetupPosition() {
            transform.position = Origin.transform.position;
        }

        public virtual void ChildCollision(int childIndex, UnityEngine.Collision2D coll) {
            
        }
    }
}
