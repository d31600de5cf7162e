/*
 * Throws a grenade from the casting player in an arc toward the other player, then resolves
 * whatever it hits. OnEnable acts only after Initialize has supplied AbilitySetup and Origin. It
 * places the grenade above the caster, picks the opponent, makes its solid collider ignore the
 * caster and the ball, and starts ThrowTowardsOponent, which moves it each frame while the throwed
 * flag is set. The trigger collider fills the list of objects in the blast radius.
 * OnCollisionEnter2D clears the flag and then explodes over that list, hits a player directly, or
 * spawns a damage effect before deactivating the object.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Core;
using Assets.Scripts.Data;
using Assets.Scripts.Objects.Branka;
using Assets.Scripts.Objects.Player;
using Assets.Scripts.SoccerMatchManager;
using UnityEngine;

namespace Assets.Scripts.Objects.Ability
{
    public class AbilityGranadeController : AbilityControllerBase
    {
        /// <summary>
        /// When assigned, a collision explodes over every collider currently in the trigger radius
        /// instead of affecting only what was touched.
        /// </summary>
        public GameObject Explosion;
        public AudioClip ExplosionSound;
        /// <summary>
        /// Solid collider used for contact; when body is unassigned, SetUpColliders finds both body
        /// and trigger among the object's own colliders.
        /// </summary>
        public Collider2D body;
        public Collider2D trigger;

        /// <summary>
        /// Horizontal speed in units per second: each frame the grenade advances GranadeSpeed *
        /// Time.deltaTime along x.
        /// </summary>
        public float GranadeSpeed = 0.15f;
        /// <summary>
        /// Scales the arc height: the apex sits (xDistance/2)^2 * TrajectoryMulti above the start,
        /// e.g. 1.2 units for a 4-unit throw with 0.3.
        /// </summary>
        public float TrajectoryMulti = 0.3f;
        /// <summary>
        /// Start height above the caster, measured along the caster's up axis.
        /// </summary>
        public float YOffset = 0.2f;
        
        /// <summary>
        /// Captured in Initialize and restored in OnDisable.
        /// </summary>
        private Quaternion _originalRotation;
        
        /// <summary>
        /// Colliders currently inside the trigger, kept without duplicates and read when the
        /// grenade explodes; entries may refer to destroyed objects, so readers check for null.
        /// </summary>
        private List<Collider2D> _objectInEffectRadius = new List<Collider2D>();
        
        private BrankaController _brankaLeft;
        private BrankaController _brankaRight;
        private PlayerController _oponent;

        /// <summary>
        /// True while ThrowTowardsOponent should keep moving the grenade; collisions clear it.
        /// </summary>
        private bool throwed;

        void Awake()
        {
            _brankaLeft = GameObject.Find("BrankaLeft").GetComponent<BrankaController>();
            _brankaRight = GameObject.Find("BrankaRight").GetComponent<BrankaController>();
        }

        protected override void OnEnable()
        {
            // Does nothing until AbilitySetup and Origin are set, so an enable before Initialize
            // is ignored.
            if (AbilitySetup != null && Origin != null)
            {
                SetupPosition();
                Origin.PlayHitAnimation();

                // The target is whichever match player is not the caster.
                if (MatchManager.PlayerRightController != Origin)
                {
                    _oponent = MatchManager.PlayerRightController;
                }
                else
                {
                    _oponent = MatchManager.PlayerLeftController;
                }
                
                if (StartSound)
                {
                    SoundManager.PlaySFX(StartSound);
                }
                
                // Colliders are configured before the throw starts so the first moves cannot hit
                // the thrower or the ball.
                SetUpColliders();
                
                StartCoroutine(ThrowTowardsOponent());
            }
        }

        private void SetUpColliders()
        {
            // The scan runs only if body is unassigned: the first trigger collider becomes trigger
            // unless one is already set, and the first non-trigger becomes body.
            if (body == null)
            {
                //set up colliders
                Collider2D[] temp = GetComponents<Collider2D>();
                for (int i = 0; i < temp.Length; i++)
                {
                    if (temp[i].isTrigger)
                    {
                        if (trigger == null)
                        {
                            trigger = temp[i];
                        }
                    }
                    else
                    {
                        if (body == null)
                        {
                            body = temp[i];
                        }
                    }
                }
            }
            
            //ignor collider of origin player
            
            Collider2D[] collidersInPlayer = Origin.GetComponentsInChildren<Collider2D>();
            // The body ignores every collider on the caster and its children.
            for (int i = 0; i < collidersInPlayer.Length; i++)
            {
                    Physics2D.IgnoreCollision(body, collidersInPlayer[i]);
            }

            
            
            //ignor collider of ball
            Collider2D ballCollider = MatchManager.BallController.GetComponent<Collider2D>();
            if (ballCollider)
            {
                Physics2D.IgnoreCollision(body, ballCollider);
            }
        }

        protected override void OnDisable()
        {
            transform.rotation = _originalRotation;
        }

        public override void Initialize(Ability abilitySetup, MatchManager mm, PlayerController origin)
        {
            base.Initialize(abilitySetup, mm, origin);
           

            _originalRotation = transform.rotation;
        }
        
        protected override void SetupPosition()
        {
            transform.position = Origin.transform.position + (Origin.transform.up*YOffset);
        }
        
        IEnumerator ThrowTowardsOponent()
        {
            throwed = true;
            float distance = Vector3.Distance(transform.position, _oponent.transform.position);
            
            float xDistance = Mathf.Abs(transform.position.x - _oponent.transform.position.x);
            // Apex height: start y plus (xDistance/2)^2 * TrajectoryMulti, reached halfway to the
            // opponent's starting x.
            float yAdd = transform.position.y + Mathf.Pow(xDistance-(xDistance/2),2)*TrajectoryMulti;
            // +1 moves right, -1 moves left; fixed for the whole throw.
            float direction = Mathf.Sign(_oponent.transform.position.x - transform.position.x);
            
            // The target is captured once, so the arc aims where the opponent stood at the throw,
            // not where they move to.
            Vector3 oponentPosition = _oponent.transform.position;
            
            // Side of the target relative to the throw direction; it is recomputed each frame and
            // flips to -1 once the grenade passes the target.
            float tempDirection = Mathf.Sign(_oponent.transform.position.x - transform.position.x);

            Debug.DrawLine(_oponent.transform.position, Origin.transform.position, Color.red, 1);
            
            while (throwed)
            {
                Vector3 moveForward = (direction * Vector3.right * (GranadeSpeed*Time.deltaTime)) + transform.position ;
                
                float missTarget = tempDirection * direction;
                // With d the remaining x distance, parabolY = (d - xDistance/2)^2 *
                // TrajectoryMulti. For xDistance 4 and multi 0.3 it is 1.2 at d=4 (start height),
                // 0 at d=2 (apex) and 1.2 at d=0. Past the target missTarget is -1, so (-d - 2)^2
                // keeps growing and the grenade keeps dropping.
                float parabolY = Mathf.Pow((missTarget * Mathf.Abs(moveForward.x - oponentPosition.x))-(xDistance/2),2)*TrajectoryMulti;
                moveForward.y = yAdd - parabolY;

                // Moved through the Rigidbody2D so physics contacts still raise collision events.
                GetComponent<Rigidbody2D>().MovePosition(moveForward);

                tempDirection = Mathf.Sign(oponentPosition.x - transform.position.x);
                distance = Vector3.Distance(transform.position, oponentPosition);
                yield return null;
            }

            throwed = false;

            // Reached only if a collision cleared the flag while the object stayed active; gravity
            // then takes over the grenade's motion.
            Rigidbody2D rigi = GetComponent<Rigidbody2D>();
            rigi.gravityScale = 1f;
        }
        
        private void OnCollisionEnter2D(Collision2D other)
        {
            if (Explosion)
            {
                throwed = false;
                
                for (int j = 0; _objectInEffectRadius.Count > j; j++)
                {
                    if (_objectInEffectRadius[j] != null)
                    {
                        Rigidbody2D rigi = _objectInEffectRadius[j].gameObject.GetComponent<Rigidbody2D>();

                        // A player's controller and Rigidbody2D may sit on a parent of the
                        // collider, so both fall back to GetComponentInParent.
                        if (_objectInEffectRadius[j].CompareTag("Player"))
                        {
                            PlayerController pc = _objectInEffectRadius[j].gameObject.GetComponent<PlayerController>();
                            
                            if (pc == null)
                            {
                                pc = _objectInEffectRadius[j].gameObject.GetComponentInParent<PlayerController>();
                            }

                            // The caster never receives its own ability.
                            if (pc != Origin && pc != null)
                            {
                                pc.ApplyAbility(AbilitySetup);
                            }
                            
                            
                            if (rigi == null)
                            {
                                rigi = _objectInEffectRadius[j].gameObject.GetComponentInParent<Rigidbody2D>();
                            }
                        }



                        if (rigi)
                        {
                            // Pushes each body directly away from the grenade centre with a fixed
                            // force of 120.
                            rigi.AddForce((Vector2) ((rigi.transform.position - transform.position).normalized *
                                          120));
                        }
                    }
                }

                GameObject tempExp = Instantiate(Explosion, transform.position, Quaternion.identity);

                if (ExplosionSound)
                {
                    SoundManager.PlaySFX(ExplosionSound);
                }

                // The explosion object is removed after 2 seconds; deactivating the grenade also
                // stops its coroutine.
                Destroy(tempExp, 2);

                gameObject.SetActive(false);
            }
            else
            {
                // Without an explosion prefab, a player hit applies the ability, and the grenade
                // is deactivated only when that player is not the caster.
                if (other.gameObject.CompareTag("Player"))
                {
                    throwed = false;
                    
                    PlayerController pc = other.gameObject.GetComponentInParent<PlayerController>();
                    if (pc != Origin && pc != null)
                    {
                        pc.ApplyAbility(AbilitySetup);

                        gameObject.SetActive(false);
                    }
                }
                else
                {
                    // On any other surface, the first Damage, DamageBig or DamageSmall effect with
                    // a spawn object is spawned there and the grenade is deactivated; if none
                    // qualifies, the grenade keeps flying.
                    for (int i = 0; Effects.Length > i; i++)
                    {
                        if (Effects[i].effect == AbilityEffectsTypes.Damage ||
                            Effects[i].effect == AbilityEffectsTypes.DamageBig ||
                            Effects[i].effect == AbilityEffectsTypes.DamageSmall)
                        {
                            if (Effects[i].objSpawn)
                            {
                                GameObject tempExp = Instantiate(Effects[i].objSpawn,
                                    transform.position,
                                    Quaternion.identity);

                                if (Effects[i].effectAudio)
                                {
                                    SoundManager.PlaySFX(Effects[i].effectAudio);
                                }

                                Destroy(tempExp, 2);

                                gameObject.SetActive(false);

                                break;
                            }
                        }
                    }
                }
            }
        }

        private void OnTriggerEnter2D(Collider2D other)
        {
            // Keeps each collider once, even if enter fires again for it.
            if (!_objectInEffectRadius.Contains(other))
            {
                _objectInEffectRadius.Add(other);
            }
        }

        private void OnTriggerExit2D(Collider2D other)
        {
            _objectInEffectRadius.Remove(other);
        }
    }
}
