/*
 * Heals a player who touches this item's trigger by a fraction of their maximum health, then plays
 * a pickup animation. First it flags a heal popup. Then a coroutine shrinks the item and pulls it
 * toward the player while its physics is switched off. At the end it deactivates the owning
 * ability controller and restores the item's scale, colliders, physics and animator.
 */
using Assets.Scripts.Objects.Player;
using System.Collections;
using UnityEngine;
using Assets.Scripts.HUD;

namespace Assets.Scripts.Objects.Ability
{
    public class HealOnPickUp : MonoBehaviour, SpawnedItemByAbility
    {
        public float healthPercents = 0.2f;
        AbilityControllerBase _controller;
        public float pickupAnimSpeed = 4f;

        /// <summary>
        /// Only the owner is kept; the index and ignore list go unused.
        /// </summary>
        public void Init(int index, Collider2D[] toIgnor, AbilityControllerBase owner, object contex = null)
        {
            _controller = owner;
        }

        public void OnTriggerEnter2D(Collider2D other)
        {
            if (other.gameObject.CompareTag("Player"))
            {
                var player = other.gameObject.GetComponent<PlayerController>();

                if (player == null)
                {
                    // The touched collider may sit on a child of the player, so the lookup falls
                    // back to the parents.
                    player = other.gameObject.GetComponentInParent<PlayerController>();
                }

                if (player)
                {
                    // The heal is capped at the maximum. For example, Health 90 with HealthMax 100
                    // and 0.2 gives min(110, 100) = 100.
                    player.Health = Mathf.Min(player.Health + player.HealthMax * healthPercents, player.HealthMax);
                    player.AbilityEffectPopUp.EffectType = AbilityEffectPopUp.AbilityEffectType.Heal;

                    StartCoroutine(AnimatePickup(player));
                }
            }
        }

        IEnumerator AnimatePickup(PlayerController player)
        {
            var playerTransform = player.transform;

            var startingScale = transform.localScale;
            var startingPos = transform.position;

            var colliders = GetComponents<BoxCollider2D>();
            var rb = GetComponent<Rigidbody2D>();
            var animator = GetComponent<Animator>();

            // Colliders, physics and the animator are switched off so the item cannot trigger
            // again or be moved by anything but this loop.
            foreach (var collider in colliders)
                collider.enabled = false;

            if (rb)
                rb.simulated = false;

            if (animator)
                animator.enabled = false;


            // t drops from 1 by pickupAnimSpeed × deltaTime each frame, so a speed of 4 lasts
            // about 0.25 s. Squaring t eases the motion: scale shrinks toward zero as the item
            // moves toward a point 0.5 above the player.
            for (var t = 1f; t >= 0; t -= pickupAnimSpeed * Time.deltaTime)
            {
                var ts = t * t;

                transform.localScale = ts * startingScale;
                transform.position = Vector3.Lerp(playerTransform.position + 0.5f * Vector3.up, startingPos, ts);

                yield return null;
            }

            // For an AbilitySpawnItemController owner this runs its OnDisable, which destroys the
            // spawned items. The restore steps below still run in this same frame.
            if (_controller)
                _controller.gameObject.SetActive(false);

            transform.localScale = startingScale;

            foreach (var collider in colliders)
                collider.enabled = true;

            if (rb)
                rb.simulated = true;

            if (animator)
                animator.enabled = true;
        }
    }
}
