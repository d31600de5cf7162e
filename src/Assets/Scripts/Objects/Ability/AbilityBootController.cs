/*
 * A boot ability that flies from its user to the ball and then kicks the ball at a goal. Once
 * Initialize has run, OnEnable positions it at the user, plays the hit animation and start sound,
 * and starts the flight coroutine. OnDisable restores the rotation captured in Initialize.
 */
using Assets.Scripts.Core.ExtensionMethods;
using Assets.Scripts.Data;
using Assets.Scripts.Objects.Branka;
using UnityEngine;

namespace Assets.Scripts.Objects.Ability {
    public class AbilityBootController : AbilityControllerBase {
        public float BootSpeed = 0.2f;
        public float BootEnergy = 120;

        private BrankaController _brankaLeft;
        private BrankaController _brankaRight;
        private Quaternion _originalRotation;

        private void Awake() {
            // Both goal objects are looked up by name once, so the scene must contain BrankaLeft
            // and BrankaRight, each with a BrankaController.
            _brankaLeft = GameObject.Find("BrankaLeft").GetComponent<BrankaController>();
            _brankaRight = GameObject.Find("BrankaRight").GetComponent<BrankaController>();
        }

        protected override void OnEnable() {
            if (AbilitySetup != null && Origin != null) {
                SetupPosition();

                Origin.PlayHitAnimation();
                if (StartSound) {
                    SoundManager.PlaySFX(StartSound);
                }
                StartCoroutine(FlyTowardsTheBall());
            }
        }

        protected override void OnDisable() {
            transform.rotation = _originalRotation;
        }

        public override void Initialize(Ability abilitySetup, Assets.Scripts.SoccerMatchManager.MatchManager mm, Player.PlayerController origin) {
            base.Initialize(abilitySetup, mm, origin);

            _originalRotation = transform.rotation;
        }

        private System.Collections.IEnumerator FlyTowardsTheBall() {
            // Moves BootSpeed*60 units per second (0.2*60 = 12 by default) toward the ball's
            // current position each frame, and stops within 0.2 units of it.
            while (Vector3.Distance(transform.position, MatchManager.BallController.transform.position) > 0.2f) {
                transform.position = Vector3.MoveTowards(transform.position,
                    MatchManager.BallController.transform.position, BootSpeed * 60 * Time.deltaTime);
                yield return null;
            }
            // The right player kicks at the left goal's point and the left player at the right
            // goal's, then this object disables itself.
            MatchManager.BallController.KickTowardsObject(RightPlayer? _brankaLeft.GetBrankaGoalPoint() : _brankaRight.GetBrankaGoalPoint(), BootEnergy);
            MatchManager.LastPlayerKicked = Origin;
            gameObject.SetActive(false);
        }
    }
}
