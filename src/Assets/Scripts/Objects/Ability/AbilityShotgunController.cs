/*
 * Fires a spread of child projectiles from the caster and stays active until all of them have
 * collided or TimeToLive runs out. OnEnable records the rotation and calls SetupPosition.
 * SetupPosition places the object above the caster, stacks the projectiles, gives each one the
 * shared ignore list and its index, and sets the remaining count. Each projectile gets one impulse
 * along its own right axis, reversed for the right player. Projectiles report hits to
 * ChildCollision, which applies the ability to an opposing player and hides that projectile.
 */
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts.Data;
using Assets.Scripts.Objects.Player;
using Assets.Scripts.SoccerMatchManager;
using UnityEngine;

namespace Assets.Scripts.Objects.Ability
{
    public class AbilityShotgunController : AbilityControllerBase
    {
        /// <summary>
        /// Vertical spacing between stacked projectiles, in local space.
        /// </summary>
        public float projectileYOffest;

        public float TimeToLive = 1f;
        public float TimeToColliderDeactivation = 0.2f;
        /// <summary>
        /// Each projectile's impulse is 5 * ShotEnergy, which is 600 with the default.
        /// </summary>
        public float ShotEnergy = 120;

        public float YOffset = 0.2f;

        public Projectile[] Projectiles;

        private Quaternion _originalRotation;

        private List<Collider2D> _collidersToIgnor = new List<Collider2D>();

        /// <summary>
        /// Projectiles that have not yet collided; the object deactivates when this reaches zero.
        /// </summary>
        private int _count = 0;

        protected override void OnEnable()
        {
            _originalRotation = transform.rotation;
            if (AbilitySetup != null && Origin != null)
            {
                SetupPosition();
                Origin.PlayHitAnimation();

                if (StartSound)
                {
                    SoundManager.PlaySFX(StartSound);
                }
                
                for (int i = 0; i < Projectiles.Length; i++)
                {
                    if (Projectiles[i])
                    {
                        // The push follows each projectile's own rotation, negated for the right
                        // player, so the spread comes from how the projectiles are rotated.
                        Projectiles[i].gameObject.GetComponent<Rigidbody2D>().AddForce((RightPlayer ? -Projectiles[i].gameObject.transform.right : Projectiles[i].gameObject.transform.right) * (5*ShotEnergy)); 
                    }
                }

                // Deactivates the whole ability after TimeToLive seconds, even if some projectiles
                // never hit anything.
                StartCoroutine(CountToDie());
            }
        }

        protected override void OnDisable()
        {
            transform.rotation = _originalRotation;
            StopCoroutine(CountToDie());
        }
        
        public override void Initialize(Ability abilitySetup, MatchManager mm, PlayerController origin)
        {
            base.Initialize(abilitySetup, mm, origin);
        }

        public override void ChildCollision(int childIndex, Collision2D coll)
        {
            base.ChildCollision(childIndex, coll);
            
            // Only a player other than the caster gets the hit animation, the ability and the
            // explosion sound; any collision still uses up the projectile.
            if (coll.collider.CompareTag("Player"))
            {
                PlayerController pc = coll.gameObject.GetComponentInParent<PlayerController>();
                if (pc != Origin && pc != null)
                {
                    pc.PlayHitAnimation();
                    pc.ApplyAbility(AbilitySetup);
                    
                    SoundManager.PlaySFX(SoundModel.Instance.EffectExplosion);
                }

            }

            _count--;
            
            Projectiles[childIndex].gameObject.SetActive(false);

            if (_count <= 0)
            {
                gameObject.SetActive(false);
            }
        }

        protected override void SetupPosition()
        {
            transform.position = Origin.transform.position + Vector3.up * YOffset;
            IgnorCollision();
            for (int i = 0; i < Projectiles.Length; i++)
            {
                // Projectile i sits 0.2 left of the centre and i * projectileYOffest up, e.g. a
                // spacing of 0.1 gives heights 0, 0.1 and 0.2.
                Projectiles[i].gameObject.transform.localPosition = (Vector3.left*0.2f) +  (Vector3.up*projectileYOffest*i);
                Projectiles[i].gameObject.SetActive(true);
            }
        }
        
        IEnumerator CountToDie()
        {
            
            yield return new WaitForSeconds(TimeToLive);

            gameObject.SetActive(false);
        }

        IEnumerator ShortlyDeactivateCollider()
        {
            GetComponent<Collider2D>().enabled = false;
            yield return new WaitForSeconds(TimeToColliderDeactivation);
            GetComponent<Collider2D>().enabled = true;
        }
        
        private void IgnorCollision()
        {
            Collider2D[] collidersInPlayer = Origin.GetComponentsInChildren<Collider2D>();
            if (collidersInPlayer != null)
            {
                _collidersToIgnor.AddRange(collidersInPlayer);
            }

            Collider2D ballCollider = MatchManager.BallController.GetComponent<Collider2D>();
            if (ballCollider)
            {
                _collidersToIgnor.Add(ballCollider);
            }

            // Each projectile receives its array index, which ChildCollision uses to hide the
            // right one.
            for (int i = 0; i < Projectiles.Length; i++)
            {
                if (Projectiles[i])
                {
                    Projectiles[i].Init(i, _collidersToIgnor.ToArray(), this);
                }
            }

            _count = Projectiles.Length;
        }
    }
}
