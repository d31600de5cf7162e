/*
 * Drops a shower of projectiles from above onto the field after a player casts the ability.
 * OnEnable acts once Initialize has supplied AbilitySetup and Origin. It builds the colliders
 * projectiles must ignore, picks the opponent, resolves the spawn line's centre from
 * CenterSpawnPosition, and starts Raining. Raining spawns numberOfSpawns projectiles spread over
 * AbilitySetup.Duration, each pushed downward and given its index in _shotProjectiles. Projectiles
 * report hits back through ChildCollision using that index, and OnDisable destroys whichever
 * projectiles still exist.
 */
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts.Data;
using Assets.Scripts.Objects.Player;
using Assets.Scripts.SoccerMatchManager;
using UnityEngine;

namespace Assets.Scripts.Objects.Ability
{
    public class AbilityRainController : AbilityControllerBase
    {
        /// <summary>
        /// Centre of the horizontal spawn line, by default 5 units up in world space; CalcPosition
        /// resolves it according to its type.
        /// </summary>
        public AbilityPosition CenterSpawnPosition = new AbilityPosition(new Vector3(0,5,0), AbilityPositionType.Global); 
        
        public float ProjectileForce = 300f;
        /// <summary>
        /// Width of the spawn line, centred on the resolved centre.
        /// </summary>
        public float XRangeOfSpawn = 7f;
        public int numberOfSpawns = 15;
        public float duration = 1.5f;

        public Projectile[] projectiles;

        private Quaternion _originalRotation;
        private Vector3 _actualCentralPosition;
        private PlayerController _oponent;
        /// <summary>
        /// Every projectile spawned during this activation, in spawn order; an entry's index is its
        /// identity for ChildCollision, so entries stay in the list until OnDisable clears it.
        /// </summary>
        private List<Projectile> _shotProjectiles = new List<Projectile>();

        /// <summary>
        /// Caster and ball colliders, rebuilt on each enable and handed to every projectile.
        /// </summary>
        private List<Collider2D> collidersToIgnor;

        protected override void OnEnable()
        {
            if (AbilitySetup != null && Origin != null)
            {
                IgnorCollision();
                Origin.PlayHitAnimation();

                if (StartSound)
                {
                    SoundManager.PlaySFX(StartSound);
                }
                
                // The opponent must be chosen before SetupPosition, because an OpponentLocal
                // centre is resolved from it.
                if (MatchManager.PlayerRightController != Origin)
                {
                    _oponent = MatchManager.PlayerRightController;
                }
                else
                {
                    _oponent = MatchManager.PlayerLeftController;
                }
                
                SetupPosition();
                
                StartCoroutine(Raining());
            }
        }

        protected override void OnDisable()
        {
            transform.rotation = _originalRotation;
            
            foreach (var projectile in _shotProjectiles)
            {
                if (projectile != null)
                {
                    Destroy(projectile.gameObject);
                }
            }
            
            _shotProjectiles.Clear();
        }
        
        public override void Initialize(Ability abilitySetup, MatchManager mm, PlayerController origin)
        {
            base.Initialize(abilitySetup, mm, origin);
            
            _originalRotation = transform.rotation;
        }

        IEnumerator Raining()
        {
            // Interval between spawns, e.g. Duration 1.5 with 15 spawns gives 0.1 s; the first
            // projectile appears after one interval, not immediately.
            float time = AbilitySetup.Duration / numberOfSpawns;
            int count = 0;
                    
            while (count < numberOfSpawns)
            {   
                yield return new WaitForSeconds(time);
                        
                SpawnAndShootProjectile();
                        
                count++;
            }
                    

            // After the last spawn it waits 2 s before deactivating; OnDisable then destroys any
            // projectiles still present.
            yield return new WaitForSeconds(2);
            
            gameObject.SetActive(false);
            
            yield return null;
        }

        public void SpawnAndShootProjectile()
        {
            GameObject tempProjectile;
            
            // With zero or one prefab slot, slot 0 is used; with two or more, a random slot is
            // picked. An empty array or a null slot logs an error and skips this spawn, but
            // Raining still counts it.
            if (projectiles.Length < 2)
            {
                if (projectiles.Length < 1 || projectiles[0] == null)
                {
                    Debug.LogError("Not setted projectiles on " + gameObject.name);
                    return;
                }

                tempProjectile = projectiles[0].gameObject;
            }
            else
            {
                int index = Random.Range(0, projectiles.Length);

                if (projectiles[index] == null)
                {
                    Debug.LogError("Not setted projectiles on position " + index + " on object" + gameObject.name);
                    return;
                }

                tempProjectile = projectiles[index].gameObject;
            }


            // Random.Range(0,1f) * XRangeOfSpawn - XRangeOfSpawn/2 spreads spawns uniformly across
            // half the range either side; with 7 that is -3.5 to 3.5 units from the centre.
            Vector3 offsetFromCenter = Vector3.right * ((Random.Range(0,1f) * XRangeOfSpawn) - (XRangeOfSpawn/2));

            Vector3 spawnPos = _actualCentralPosition + offsetFromCenter;
            
            GameObject tempInstance = Instantiate(tempProjectile, spawnPos, Quaternion.identity);

            Projectile tempController = tempInstance.GetComponent<Projectile>();
            Rigidbody2D tempRigi = tempInstance.GetComponent<Rigidbody2D>();
            
            _shotProjectiles.Add(tempController);

            // Index of the projectile just added, which ChildCollision uses to find it again.
            int index2 = _shotProjectiles.Count - 1;
            
            tempController.Init(index2, collidersToIgnor.ToArray(), this);

            tempController.gameObject.SetActive(true);
            
            if (tempRigi)
            {
                // A single downward impulse of ProjectileForce; a projectile without a Rigidbody2D
                // is spawned but not pushed.
                tempRigi.AddForce(Vector2.down * ProjectileForce);    
            }
            
        }

        public override void ChildCollision(int childIndex, Collision2D coll)
        {
            Projectile proj = _shotProjectiles[childIndex];
            
            // A player hit applies the ability to anyone but the caster and spawns no effect.
            if (coll.collider.CompareTag("Player"))
            {
                PlayerController pc = coll.gameObject.GetComponentInParent<PlayerController>();
                
                if (pc != Origin && pc != null)
                {
                    pc.ApplyAbility(AbilitySetup);
                }
            }
            else
            {
                // Any other hit spawns the first damage-type effect with a spawn object,
                // DamageNull included, at the projectile's position and removes it after 2 s.
                for (int i = 0; Effects.Length > i; i++)
                {
                    if (Effects[i].effect == AbilityEffectsTypes.Damage ||
                        Effects[i].effect == AbilityEffectsTypes.DamageBig ||
                        Effects[i].effect == AbilityEffectsTypes.DamageSmall ||
                        Effects[i].effect == AbilityEffectsTypes.DamageNull)
                    {
                        if (Effects[i].objSpawn)
                        {
                            GameObject tempObjSpawn = Instantiate(Effects[i].objSpawn,
                                _shotProjectiles[childIndex].gameObject.transform.position,
                                Quaternion.identity);

                            if (Effects[i].effectAudio)
                            {
                                SoundManager.PlaySFX(Effects[i].effectAudio);
                            }

                            Destroy(tempObjSpawn, 2);

                            break;
                        }
                    }
                }
            }

            // The projectile is destroyed on every hit, but its slot stays in the list so later
            // indices still point to the right projectiles.
            Destroy(_shotProjectiles[childIndex].gameObject);
        }

        protected override void SetupPosition()
        {
            _actualCentralPosition = CalcPosition(CenterSpawnPosition);

            transform.position = _actualCentralPosition;
        }

        private Vector3 CalcPosition(AbilityPosition position)
        {
            // OwnerLocal and OpponentLocal add the offset to the caster's or opponent's position;
            // Global, or a local type whose reference is missing, uses the vector as a world
            // position.
            switch (position.type)
            {
                case AbilityPositionType.OwnerLocal:
                    if (Origin != null)
                    {
                        return Origin.transform.position + position.position;
                    }

                    break;
                case AbilityPositionType.OpponentLocal:
                    if (_oponent != null)
                    {
                        return _oponent.transform.position + position.position;
                    }

                    break;
            }
            return  position.position;
        }
        
        private void IgnorCollision()
        {
            collidersToIgnor = new List<Collider2D>();
            
            Collider2D[] collidersInPlayer = Origin.GetComponentsInChildren<Collider2D>();
            if (collidersInPlayer != null)
            {
                collidersToIgnor.AddRange(collidersInPlayer);
            }

            Collider2D ballCollider = MatchManager.BallController.GetComponent<Collider2D>();
            if (ballCollider)
            {
                collidersToIgnor.Add(ballCollider);
            }
        }

        public void OnDrawGizmos()
        {
            Gizmos.color = Color.red;
            
            // The editor line is drawn only for Global centres, since a local centre depends on
            // positions at run time.
            if (CenterSpawnPosition.type == AbilityPositionType.Global)
            {
                Gizmos.DrawLine(CenterSpawnPosition.position + Vector3.right*XRangeOfSpawn/2, CenterSpawnPosition.position + Vector3.left*XRangeOfSpawn/2);    
            }
        }
    }
}
