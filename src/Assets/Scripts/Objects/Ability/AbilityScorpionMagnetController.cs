/*
 * Sends a grabbing object from the caster to the ball, then drags the ball back in front of the
 * caster. Once AbilitySetup and Origin are set, OnEnable starts ApplyAbility. ApplyAbility waits
 * for FlyTowardsTheBall to finish before starting FlyTowardsThePlayer, so the two phases run
 * strictly in order. Both phases move at GrabSpeed * 60 units per second and turn the object
 * toward their target each frame, and the second phase deactivates the object on arrival.
 */
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts.Core.ExtensionMethods;
using DorlaVia.Utils;
using UnityEngine;

namespace Assets.Scripts.Objects.Ability
{
    public class AbilityScorpionMagnetController : AbilityControllerBase
    {
        public Transform GrabPoint;
        
        /// <summary>
        /// Multiplied by 60 * Time.deltaTime, so 0.2 means 12 units per second.
        /// </summary>
        public float GrabSpeed = 0.2f;
        public float FinalDistanceFromPlayer = 1;


        protected override void OnEnable()
        {
            if (AbilitySetup != null && Origin != null)
            {
                SetupPosition();
                Origin.PlayHitAnimation();

                if (StartSound)
                {
                    SoundManager.PlaySFX(StartSound);
                }

                StartCoroutine(ApplyAbility());
            }
        }

        /// <summary>
        /// Left empty, so the base OnDisable is not run for this ability.
        /// </summary>
        protected override void OnDisable()
        {
            
        }
        
        IEnumerator ApplyAbility()
        {
            yield return StartCoroutine(FlyTowardsTheBall());

            StartCoroutine(FlyTowardsThePlayer());
        }

        IEnumerator FlyTowardsTheBall()
        {
            // The approach ends when GrabPoint, not the object's pivot, comes within 0.4 units of
            // the ball.
            while (Vector3.Distance(GrabPoint.position, MatchManager.BallController.transform.position) > 0.4f)
            {
                //fly to the distance to occur collision
                transform.position = Vector3.MoveTowards(transform.position,
                    MatchManager.BallController.transform.position, GrabSpeed * 60 * Time.deltaTime);

                //atan on performance adapted GameObject depending on the flying direction on the
                //x axis (direction is changed on transform y rotation)
                Vector3 diff = MatchManager.BallController.transform.position - transform.position;

                // Before the angle is taken, one component of the direction is mirrored according
                // to the caster's side.
                if (!RightPlayer) diff.y = -diff.y;
                else diff.x = -diff.x;

                // Atan2 returns radians; 57.29578 converts the result to degrees before
                // MathHelper.Atan2Normalize.
                float rotZ = Mathf.Atan2(diff.y, diff.x) * 57.29578f;

                rotZ = MathHelper.Atan2Normalize(rotZ);

                transform.rotation = Quaternion.Euler(0, 0, rotZ);

                yield return null;
            }

            // Once the ball is grabbed, the caster counts as the last player to kick and the
            // ball's velocity is cleared.
            MatchManager.LastPlayerKicked = Origin;
            
            MatchManager.BallController.RemoveVelocity();
        }

        IEnumerator FlyTowardsThePlayer()
        {
            Vector3 finalDestination = GetFinalDestination();
            while (Vector3.Distance(transform.position, finalDestination) > 0.05f)
            {
                //fly to the distance to occur collision
                finalDestination = GetFinalDestination();
                
                transform.position = Vector3.MoveTowards(transform.position,
                    finalDestination, GrabSpeed * 60 * Time.deltaTime);
                
                // The ball is pinned to GrabPoint each frame while it is dragged.
                MatchManager.BallController.transform.position = GrabPoint.position;
                

                //atan on performance adapted GameObject depending on the flying direction on the
                //x axis (direction is changed on transform y rotation)

                Vector3 diff = finalDestination - transform.position;

                // Mirrors the opposite cases from FlyTowardsTheBall: y for the right player, x for
                // the left.
                if (RightPlayer) diff.y = -diff.y;
                else diff.x = -diff.x;

                float rotZ = Mathf.Atan2(diff.y, diff.x) * 57.29578f;

                rotZ = MathHelper.Atan2Normalize(rotZ);

                transform.rotation = Quaternion.Euler(0, 0, rotZ);

                yield return null;
            }
            
            MatchManager.BallController.RemoveVelocity();
            
            gameObject.SetActive(false);
        }

        private Vector3 GetFinalDestination()
        {
            // The caster's position with x moved FinalDistanceFromPlayer to the left for the right
            // player and to the right otherwise; e.g. a left caster at x=3 with distance 1 gives
            // x=4.
            return Origin.transform.position.WithX(Origin.transform.position.x + 
                                                   (RightPlayer ? -FinalDistanceFromPlayer : FinalDistanceFromPlayer));
        }
    }
}
