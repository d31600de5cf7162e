/*
 * Plays a win camera move. StartWinAnim disables the camera's Animator, mirrors the offset and
 * rotation for the right-hand player, and starts a coroutine. That coroutine lerps the
 * orthographic size, rotation and position toward a point beside the winner over WinAnimLen
 * seconds. ResetCamera restores fixed camera values and the offsets cached in Start. Mirroring
 * changes the offset fields in place, so ResetCamera must run between wins to restore the
 * unmirrored values.
 */
using System.Collections;
using Assets.Scripts.Objects.Player;
using UnityEngine;

namespace Assets.Scripts.Objects
{
    public class CameraAnimator : MonoBehaviour
    {
        public bool Reversed;
        public PlayerController Player1;
        public PlayerController Player2;

        [Space]
        public float WinAnimLen = 2;

        public float WinAnimCamEndSize = 1.7f;
        public float WinAnimZRotation;
        public float WinAnimXOffset = 1.5f;
        public float WinAnimYOffset = 0.8f;

        public Camera MainCamera;
        public Animator CamAnimator;
        private float _defaultXOffset;
        private float _defaultZRotation;

        private void Start()
        {
            // Caches the inspector values so ResetCamera can undo the in-place mirroring done by
            // StartWinAnim.
            _defaultXOffset = WinAnimXOffset;
            _defaultZRotation = WinAnimZRotation;
        }

        public void StartWinAnim(bool rightPlayer)
        {
            Reversed = rightPlayer;
            if (CamAnimator != null)
            {
                // Stops the Animator from driving the camera while the coroutine moves it;
                // ResetCamera does not re-enable it.
                CamAnimator.enabled = false;
            }

            if (MainCamera != null)
            {
                PlayerController playerController = Reversed ? Player2 : Player1;
                // The field is negated in place: two right-player wins without a reset turn 1.5
                // into -1.5 and then back into 1.5.
                WinAnimXOffset = Reversed ? -WinAnimXOffset : WinAnimXOffset;
                WinAnimZRotation = Reversed ? -WinAnimZRotation : WinAnimZRotation;

                StartCoroutine(ShowWinAnim(playerController));
            }
        }

        public void ResetCamera()
        {
            if (MainCamera != null)
            {
                // Reset targets are fixed values: orthographic size 4, identity rotation and
                // position (0, 0, -10).
                MainCamera.orthographicSize = 4;
            }

            if (MainCamera != null)
            {
                MainCamera.transform.rotation = Quaternion.identity;
                MainCamera.transform.position = new Vector3(0, 0, -10);
            }

            WinAnimXOffset = _defaultXOffset;
            WinAnimZRotation = _defaultZRotation;
        }

        private IEnumerator ShowWinAnim(PlayerController player)
        {
            float elapsedTime = 0;
            // The start state and the target are captured once, so the camera does not follow the
            // player if the player moves during the animation.
            var startCamSize = MainCamera.orthographicSize;

            Quaternion startRotation = MainCamera.transform.rotation;
            Quaternion rotationTarget = Quaternion.Euler(0, 0, WinAnimZRotation);

            Vector3 startPosition = MainCamera.transform.position;
            Vector3 target = new Vector3(
                player.transform.position.x + WinAnimXOffset,
                player.transform.position.y + WinAnimYOffset, startPosition.z);

            // The loop stops before portion reaches 1, so the last frame lands close to the target
            // but not exactly on it; with WinAnimLen 0 the loop never runs.
            while (elapsedTime < WinAnimLen)
            {
                // Example: WinAnimLen 2, elapsed 1 gives portion 0.5, and size 4 moves to (4 +
                // 1.7) / 2 = 2.85.
                float portion = elapsedTime / WinAnimLen;
                MainCamera.orthographicSize = Mathf.Lerp(startCamSize, WinAnimCamEndSize, portion);
                MainCamera.transform.rotation = Quaternion.Lerp(startRotation, rotationTarget, portion);
                MainCamera.transform.position = Vector3.Lerp(startPosition, target, portion);
                elapsedTime += Time.deltaTime;
                yield return null;
            }
        }
    }
}
