/*
 * A projectile that travels horizontally toward the opposing goal in a sine wave and applies its
 * ability to the first other player it touches. Initialize finds the target goal's position, and
 * OnEnable places the projectile at the user and records the start point. Update moves it while
 * _active, which OnDisable clears.
 */
using Assets.Scripts.Core.ExtensionMethods;
using UnityEngine;

namespace Assets.Scripts.Objects.Ability {
    public class AbilityFartsController : AbilityControllerBase {
        public float FartSpeed = 1f;
        public float SinSpeed = 0.04f;
        public float SinAmplitude = 2.7f;
        private bool _active;
        private Vector3 _endPlace;
        private Vector3 _startPlace;

        protected override void OnEnable() {
            if (AbilitySetup != null && Origin != null) {
                SetupPosition();

                _active = true;
                _startPlace = transform.position;

                if (StartSound) {
                    SoundManager.PlaySFX(StartSound);
                }
            }
        }

        protected override void OnDisable() {
            _active = false;
        }

        private void Update() {
            if (_active) {
                // The horizontal step is FartSpeed units per second, leftward for the right
                // player.
                transform.position = transform.position.WithX(transform.position.x +
                                                              (RightPlayer
                                                                  ? -FartSpeed * Time.deltaTime
                                                                  : FartSpeed * Time.deltaTime));
                // Height is the start height plus sin(distance from start * SinAmplitude) *
                // SinSpeed. At distance 1 with the defaults, that is sin(2.7)*0.04 ≈ 0.017.
                transform.position = transform.position.WithY(_startPlace.y +
                                                              Mathf.Sin(Vector3.Distance(transform.position,
                                                                            _startPlace) *
                                                                        SinAmplitude) * SinSpeed);

                // Disables once more than 2 units past the goal. For the right player with the
                // goal at x -8, it stops at x -10.1, since -10.1 - (-8) = -2.1.
                if (RightPlayer && transform.position.x - _endPlace.x < -2
                    || !RightPlayer && _endPlace.x - transform.position.x < -2) {
                    gameObject.SetActive(false);
                }
            }
        }

        private void OnTriggerEnter2D(Collider2D other) {
            if (other.CompareTag("Player")) {
                Player.PlayerController otherPlayer = other.gameObject.GetComponentInParent<Player.PlayerController>();
                // Contacts with the user are ignored; the first other player gets the ability and
                // ends the projectile.
                if (otherPlayer != Origin) {
                    otherPlayer.ApplyAbility(AbilitySetup);
                    gameObject.SetActive(false);
                }
            }
        }

        public override void Initialize(Ability abilitySetup, Assets.Scripts.SoccerMatchManager.MatchManager mm, Player.PlayerController origin) {
            base.Initialize(abilitySetup, mm, origin);

            _endPlace = GameObject.Find(RightPlayer ? "BrankaLeft" : "BrankaRight").transform.position;
        }

        private void OnDrawGizmos() {
            // Draws the wave shape in the editor from x -7 to 7 in 0.1 steps, with y accumulating
            // each sine sample instead of starting from a fixed height.
            Vector2 previousDot = Vector2.zero;
            bool first = true;
            for (float i = -7; i < 7; i += 0.1f) {
                Vector2 currentDot = new Vector2(i, previousDot.y + Mathf.Sin(i * SinAmplitude) * SinSpeed);
                if (first) {
                    first = false;
                } else {
                    Gizmos.DrawLine(previousDot, currentDot);
                }
                previousDot = currentDot;
            }
        }
    }
    
}
