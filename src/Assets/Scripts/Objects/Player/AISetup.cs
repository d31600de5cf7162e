/*
 * A plain serializable set of float tuning values with defaults, which Unity can show and edit in
 * the inspector wherever a serialized field holds it; nothing in this class reads them.
 */
namespace Assets.Scripts.Objects.Player {

    [System.Serializable]
    public class AISetup {
        public float HorizontalPrecision = 0.2f;
        public float HorizontalSpeed = 5;
        public float OffsetFromTheBall = 1;
        public float IdleDistFromNet = 0.15f;
        public float AttackDistFromNet = 0.8f;
        public float MaxJumpAtBallHeight = 1.2f;
        public float MinJumpAtBallHeight = -0.5f;
        public float JumpAtBallDistance = 2.2f;
        public float JumpProbability = 0.5f;
        public float KickProbability = 0.14f;
    }
}
