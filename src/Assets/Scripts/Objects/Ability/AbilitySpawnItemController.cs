/*
 * Spawns a single item prefab at a computed point for a limited time when the ability object is
 * enabled, then removes it when the object is disabled. OnEnable gathers the colliders to ignore,
 * picks the opponent and resolves the spawn position before it starts a coroutine that spawns,
 * waits `duration` and deactivates this object. Deactivating runs OnDisable, which restores the
 * rotation cached by Initialize and destroys every spawned instance. Spawned items that implement
 * SpawnedItemByAbility get this controller as their owner.
 */
using Assets.Scripts.Objects.Player;
using Assets.Scripts.SoccerMatchManager;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Objects.Ability
{
    public class AbilitySpawnItemController : AbilityControllerBase
    {
        public GameObject[] itemsToSpawn;
        public AbilityPosition CenterSpawnPosition = new AbilityPosition(new Vector3(0, 5f, 0), AbilityPositionType.Global);
        public float duration = 1.5f;
        public int CountSpawned = 1;
        public AudioClip RemovedItem;
        private Quaternion _originalRotation;
        private Vector3 _actualCentralPosition;
        /// <summary>
        /// Instances spawned during the current activation; the list index of each one is the id
        /// passed to its Init, and the list is emptied on disable.
        /// </summary>
        private List<GameObject> _spawnedItem = new List<GameObject>();
       
        private PlayerController _opponent;

        private List<Collider2D> _collidersToIgnore;

        protected override void OnEnable()
        {
            // Until Initialize has assigned AbilitySetup and Origin (for example, on the first
            // enable right after instantiation), enabling does nothing.
            if (AbilitySetup != null && Origin != null)
            {
                IgnoreCollision();
                Origin.PlayHitAnimation();
                if (StartSound)
                {
                    SoundManager.PlaySFX(StartSound);
                }
                // The opponent is whichever side player is not Origin: the right player unless
                // Origin is the right player, then the left one.
                if(MatchManager.PlayerRightController != Origin)
                {
                    _opponent = MatchManager.PlayerRightController;
                }
                else
                {
                    _opponent = MatchManager.PlayerLeftController;
                }
                // This has to run after _opponent is set, because OpponentLocal positions read it.
                SetupPosition();
                StartCoroutine(SpawnAndDesrtoy());
            }
        }
        /// <summary>
        /// Runs both when the coroutine deactivates the object after `duration` and when anything
        /// else deactivates it earlier, such as HealOnPickUp disabling its owner on pickup.
        /// </summary>
        protected override void OnDisable()
        {
            if (RemovedItem)
            {
                SoundManager.PlaySFX(RemovedItem);
            }
            transform.rotation = _originalRotation;
            foreach (var t in _spawnedItem)
            {
                // Instances already destroyed elsewhere compare equal to null in Unity and are
                // skipped.
                if (t != null)
                {
                    Destroy(t.gameObject);
                }
            }
            _spawnedItem.Clear();
        }

        public override void Initialize(Ability abilitySetup, MatchManager mm, PlayerController origin)
        {
            base.Initialize(abilitySetup, mm, origin);
            // The rotation is cached here so that OnDisable can put it back after each activation.
            _originalRotation = transform.rotation;
        }

        IEnumerator SpawnAndDesrtoy()
        {
            Spawn();

            yield return new WaitForSeconds(duration);

            gameObject.SetActive(false);
        }

        public void Spawn()
        {
            GameObject projectileToSpawn;
            // With a single entry that entry is used. With two or more, Random.Range(int, int)
            // excludes its upper bound, so a length of 3 gives index 0, 1 or 2. An empty array or
            // a null entry logs an error and spawns nothing.
            if (itemsToSpawn.Length < 2)
            {
                if (itemsToSpawn.Length < 1 || itemsToSpawn[0] == null)
                {
                    Debug.LogError("Not setted projectiles on " + gameObject.name);
                    return;
                }
                projectileToSpawn = itemsToSpawn[0].gameObject;
            }
            else
            {
                var random = UnityEngine.Random.Range(0, itemsToSpawn.Length);
                if (itemsToSpawn[random] == null)
                {
                    Debug.LogError("Not setted projectiles on position " + random + " on object" + gameObject.name);
                    return;
                }
                projectileToSpawn = itemsToSpawn[random].gameObject;
            }
            var newObj = Instantiate(projectileToSpawn, _actualCentralPosition, Quaternion.identity);
            _spawnedItem.Add(newObj);
            // The id is the new item's position in the list, so the first spawn after a clear gets
            // 0.
            var childCoontextId = _spawnedItem.Count - 1;
            newObj.gameObject.SetActive(true);

            // Null is passed as the collider ignore list, so Projectile instances spawned here get
            // no collision ignores.
            var item = newObj.GetComponent<SpawnedItemByAbility>();
            if (item != null)
            {
                item.Init(childCoontextId, null, this);
            }
        }
        #region position
        protected override void SetupPosition()
        {
            _actualCentralPosition = CalcPosition(CenterSpawnPosition);
            transform.position = _actualCentralPosition;
        }

        /// <summary>
        /// For OwnerLocal and OpponentLocal the offset is added to that player's position. Global,
        /// or a missing player, uses the offset as a world position. For example, the default
        /// (0,5,0) Global gives (0,5,0), and OwnerLocal with the owner at (2,1,0) gives (2,6,0).
        /// </summary>
        private Vector3 CalcPosition(AbilityPosition position)
        {
            switch (position.type)
            {
                case AbilityPositionType.OwnerLocal:
                    if (Origin != null)
                    {
                        return Origin.transform.position + position.position;
                    }
                    break;
                case AbilityPositionType.OpponentLocal:
                    if (_opponent != null)
                    {
                        return _opponent.transform.position + position.position;
                    }
                    break;
                default: break;
            }
            return position.position;
        }
        #endregion

        #region collisions
        void IgnoreCollision()
        {
            // The list is rebuilt on each enable from Origin's colliders, including those on its
            // children, plus the ball's collider.
            _collidersToIgnore = new List<Collider2D>();

            var playerCollider = Origin.GetComponentsInChildren<Collider2D>();
            if (playerCollider != null)
            {
                _collidersToIgnore.AddRange(playerCollider);
            }
            var ballCollider = MatchManager.BallController.GetComponent<Collider2D>();
            if (ballCollider)
            {
                _collidersToIgnore.Add(ballCollider);
            }
        }
        #endregion
    }
}
