/*
 * A punch ability launched from above its user. If the ball is within 0.4 units when enabled, the
 * ball's velocity is cleared, it is pushed sideways with BoxerEnergy, and the punch ends at once.
 * Otherwise the punch itself is pushed with five times that force and acts as a projectile that
 * disables itself after TimeToLive seconds or on its first collision. Initialize captures the
 * rotation that OnDisable restores.
 */
using System.Collections;
using Assets.Scripts.Core.ExtensionMethods;
using Assets.Scripts.Data;
using UnityEngine;

namespace Assets.Scripts.Objects.Ability {
    public class AbilityBoxerController : AbilityControllerBase {
        public float TimeToLive = 1f;
        public float TimeToColliderDeactivation = 0.2f;
        public float BoxerEnergy = 120f;

        public bool IgnorBall;
        private Quaternion _originalRotation;
        
        protected override void OnEnable() {
            if (AbilitySetup != null && Origin != null) {
                SetupPosition();

                Origin.PlayHitAnimation();
                if (StartSound) {
                    SoundManager.PlaySFX(StartSound);
                }

                if (Vector3.Distance(transform.position, MatchManager.BallController.transform.position) < 0.4f) {
                    MatchManager.BallController.RemoveVelocity();
                    // Direction follows the side: the right player pushes along -transform.right,
                    // the left along transform.right.
                    MatchManager.BallController.GetComponent<Rigidbody2D>().AddForce((RightPlayer? -transform.right : transform.right)* BoxerEnergy);
                    MatchManager.LastPlayerKicked = Origin;
                    gameObject.SetActive(false);
                } else {
                    GetComponent<Rigidbody2D>().AddForce((RightPlayer? -transform.right : transform.right) * (5 * BoxerEnergy));

                    StartCoroutine(CountToDie());

                    // Ignoring every collider under the user keeps the projectile from hitting its
                    // own user; with IgnorBall it also passes through the ball.
                    Collider2D[] collidersInPlayer = Origin.GetComponentsInChildren<Collider2D>();
                    Collider2D myCollider = GetComponent<Collider2D>();
                    for (int i = 0; i < collidersInPlayer.Length; i++) {
                        Physics2D.IgnoreCollision(myCollider, collidersInPlayer[i]);
                    }
                    if (IgnorBall) {
                        Collider2D ball = MatchManager.BallController.GetComponent<Collider2D>();
                        if (ball) {
                            Physics2D.IgnoreCollision(myCollider, ball);
                        }
                    }
                }
            }
        }

        protected override void OnDisable() {
            transform.rotation = _originalRotation;
            StopCoroutine(CountToDie());
        }

        private void Update() {
        }

        /// <summary>
        /// Any collision ends the punch with the punch sound. A player other than the user receives
        /// the ability, and a ball hit records the user as the last kicker.
        /// </summary>
        private void OnCollisionEnter2D(Collision2D other) {
            if (other.gameObject.CompareTag("Player")) {
                Player.PlayerController otherPlayer = other.gameObject.GetComponentInParent<Player.PlayerController>();
                if (otherPlayer != Origin && otherPlayer != null) {
                    otherPlayer.ApplyAbility(AbilitySetup);
                }
            } else if (other.gameObject.CompareTag("Ball")) {
                MatchManager.LastPlayerKicked = Origin;
            }
            SoundManager.PlaySFX(SoundModel.Instance.EffectAffectedByPunch);
            gameObject.SetActive(false);
        }

        public override void Initialize(Ability abilitySetup, Assets.Scripts.SoccerMatchManager.MatchManager mm, Player.PlayerController origin) {
            base.Initialize(abilitySetup, mm, origin);

            _originalRotation = transform.rotation;
        }

        protected override void SetupPosition() {
            // Starts half a unit above the user rather than at the user's position.
            transform.position = Origin.transform.position + Vector3.up * 0.5f;
        }

        private IEnumerator CountToDie() {
            yield return new WaitForSeconds(TimeToLive);
            gameObject.SetActive(false);
        }

        private IEnumerator ShortlyDeactivateCollider() {
            GetComponent<Collider2D>().enabled = false;
            yield return new WaitForSeconds(TimeToColliderDeactivation);
            GetComponent<Collider2D>().enabled = true;
        }
    }
}
