/*
 * Spins a lucky wheel using Unity 2D physics and reports the tile it stops on. SetUp (or the
 * editor-only SetUpDebug) creates one tile for each entry in tiles, each turned one sector further
 * clockwise. RotateWheel adds a Rigidbody2D if needed and applies a random impulse. Update then
 * follows the wheel's angle each frame, pulls it toward a sector centre once it slows, swings the
 * pointer, ticks at each sector change and finally passes the matching tiles entry to
 * controller.GetReward. Update sizes sectors by fields.Length but reads rewards from tiles, so
 * both arrays need the same length, which SetUp provides.
 */
using System.Collections.Generic;
using UnityEngine;
using Assets.Scripts.Objects.LuckyWheel;
using Assets.Scripts.Windows.LuckyWheel;
using Assets.Scripts.Data;

namespace Assets.Scripts.Objects.LuckyWheel
{
    public class WheelControler : MonoBehaviour
    {
        public GameObject tilePrefab;
        public LuckyWheelController controller;
        [SerializeField]
        public WheelTileInfo[] tiles = default(WheelTileInfo[]);
        /// <summary>
        /// Tiles created by SetUp; only the array's length is used here, to size the sectors.
        /// </summary>
        public WheelTile[] fields = default(WheelTile[]);
        public RectTransform parent;
        public float offsetSetUp = 0;
        public float speed = 30f;
        public float drag = -15f;
        /// <summary>
        /// Preview tiles from SetUpDebug, kept apart from fields so that ClearDebug can destroy
        /// them.
        /// </summary>
        private WheelTile[] debug = new WheelTile[0];
        public RectTransform top;
        public RectTransform Pointer;
        private bool _start = false;
        private Rigidbody2D rigidbody2d = default(Rigidbody2D);
        private bool TickPlay = false;
        [Range(0, 0.5f)]
        private float PointerSpace = 0.1f;
        [Range(0, 180)]
        private float PointerMaxAngle = 30f;
        private float angleTemp = 0f;
        /// <summary>
        /// Side the pointer leans to; it is chosen again each time the pointer passes through the
        /// straight band.
        /// </summary>
        private float singpointer = -1;
        /// <summary>
        /// Sector seen on the previous frame; a change plays the tick sound.
        /// </summary>
        private float sectorTemp = 0f;

        void Update()
        {
            if (_start)
            {
                float angle = 360f / fields.Length;
                // Adding half a sector puts sector boundaries on whole multiples. With 12 fields a
                // sector is 30 degrees: z = 40 gives 55 / 30 = 1.83, so sector 1 with mod 0.83,
                // while z = 30 gives 1.5, which is sector 1 at mod 0.5, its centre.
                float angleR = transform.rotation.eulerAngles.z + angle / 2;
                angleR = angleR > 360f ? angleR - 360f : angleR;
                angleR = angleR / (angle);
                int sector = Mathf.FloorToInt(angleR);
                float mod = angleR - sector;

                // Below 60 degrees per second, a torque proportional to the offset from the sector
                // centre takes over. With the default negative drag, mod under 0.5 gives positive
                // torque and mod over 0.5 gives negative torque, so the wheel settles on a tile
                // centre rather than a boundary.
                if (Mathf.Abs(rigidbody2d.angularVelocity) < 60f)
                {
                    float Mod = mod - 0.5f;
                    rigidbody2d.AddTorque(drag * 100f * Time.deltaTime * Mod, ForceMode2D.Force);

                    // Near a stop, angular drag grows by 100 per second so the wheel comes to rest
                    // instead of rocking around the centre; RotateWheel resets the drag for the
                    // next spin.
                    if (Mathf.Abs(rigidbody2d.angularVelocity) < 10f)
                    {
                        rigidbody2d.angularDrag += Time.deltaTime * 100f;
                    }

                }

                if (Pointer)
                {
                    // This is 0 inside the central band and rises linearly to 1 at a boundary.
                    // With PointerSpace 0.1 and mod 0.9, (0.4 - 0.1) / 0.4 = 0.75, a 22.5 degree
                    // tilt.
                    var pVariation = Mathf.Max(0, Mathf.Abs(mod - 0.5f) - PointerSpace) / (0.5f - PointerSpace);
                    float resultAngle = Mathf.Lerp(0f, PointerMaxAngle, pVariation);
                    if (resultAngle == 0)
                    {
                        // While the pointer is straight, its lean side is set opposite to the spin
                        // direction, so it tilts against the wheel's motion.
                        singpointer = -1 * Mathf.Sign(rigidbody2d.angularVelocity);
                    }

                    if (sector != sectorTemp)
                    {
                        SoundManager.PlaySFX(SoundModel.Instance.LuckyWheelTick);                    
                    }
                    sectorTemp = sector;
                    Pointer.rotation = Quaternion.Euler(0, 0, singpointer * resultAngle);

                }

                // The stop test runs after the pointer update, so the pointer is placed on the
                // last frame too; the reward is then reported once and the spin ends.
                if (Mathf.Abs(rigidbody2d.angularVelocity) < 0.1f)
                {
                    controller.GetReward(tiles[sector]);
                    _start = false;
                }
            }
        }
        [ContextMenu("Start")]
        public void RotateWheel()
        {
            // The parent is moved to top's position on every spin, not just the first.
            if (top != null)
                parent.position = top.position;
            // The body is created on the first spin, with gravity off and position frozen so it
            // can only rotate.
            if (rigidbody2d == null)
            {
                rigidbody2d = gameObject.AddComponent<Rigidbody2D>();
                rigidbody2d.gravityScale = 0;
                rigidbody2d.angularDrag = 0.75f;
                rigidbody2d.constraints = RigidbodyConstraints2D.FreezePosition;
            }
            // An impulse of between half and all of speed makes the length of each spin random.
            rigidbody2d.AddTorque(speed * Random.Range(0.5f, 1f), ForceMode2D.Impulse);
            // Restores the drag that Update raised near the end of the previous spin.
            rigidbody2d.angularDrag = 0.75f;
            _start = true;
        }
        /// <summary>
        /// Editor preview of the layout SetUp builds; tiles go directly under parent and are
        /// tracked in debug rather than fields, so they play no part in spinning.
        /// </summary>
        [ContextMenu("DebugShow")]
        void SetUpDebug()
        {
            ClearDebug();
            List<WheelTile> holder = new List<WheelTile>();

            if (tilePrefab)
            {
                float angle = 360 / tiles.Length;
                for (int i = 0; i < tiles.Length; i++)
                {
                    GameObject holderGo = Instantiate(tilePrefab, Vector3.zero, parent.rotation, parent);
                    WheelTile holderTile = holderGo.GetComponent<WheelTile>();
                    holderTile.SetUp(tiles[i], controller);
                    holder.Add(holderTile);
                    holderTile.rectTransform.pivot = new Vector2(0.5f, 0);
                    holderTile.rectTransform.anchoredPosition = new Vector2(0.5f, 0.5f);
                    holderTile.rectTransform.rotation = Quaternion.Euler(0, 0, -1 * i * angle + offsetSetUp);
                    holderTile.rectTransform.localScale = Vector3.one;
                    holderTile.gameObject.name = "Tile" + i.ToString();
                }
            }
            debug = holder.ToArray();
        }
        /// <summary>
        /// Uses DestroyImmediate so it also works from the context menu outside play mode; debug is
        /// emptied afterwards, so repeated calls do nothing more.
        /// </summary>
        [ContextMenu("DebugClear")]
        void ClearDebug()
        {
            if (debug.Length > 0)
                foreach (WheelTile tile in debug)
                    DestroyImmediate(tile.gameObject);
            debug = new WheelTile[0];
        }

        /// <summary>
        /// This test and the two below snap the wheel to a fixed tile index through EndOnPosition.
        /// </summary>
        [ContextMenu("FreeSpin")]
        void FreeSpinRoll()
        {
            EndOnPosition(11);
        }
        [ContextMenu("RareCard")]
        void RareCardRoll()
        {
            EndOnPosition(5);
        }
        [ContextMenu("CommonCard")]
        void CommonCardRoll()
        {
            EndOnPosition(0);
        }
        /// <summary>
        /// Rotating by pos sectors puts that tile's centre under the pointer (mod 0.5 in Update),
        /// and zeroing the velocity lets the next Update report tiles[pos] if a spin is active. It
        /// needs the Rigidbody2D that RotateWheel creates.
        /// </summary>
        void EndOnPosition(int pos)
        {
            float angle = 360f / fields.Length;
            float ang = pos * angle;
            transform.rotation = Quaternion.Euler(0, 0, ang);
            rigidbody2d.angularVelocity = 0f;
        }
        /// <summary>
        /// Runtime version of SetUpDebug: it clears any preview, creates the prefab once per tiles
        /// entry, reparents it under parent and rotates tile i by -i sectors plus offsetSetUp. That
        /// is the inverse of the wheel rotation that Update maps to sector i.
        /// </summary>
        public void SetUp()
        {
            ClearDebug();
            List<WheelTile> holder = new List<WheelTile>();
            if (tilePrefab)
            {
                float angle = 360f / tiles.Length;
                for (int i = 0; i < tiles.Length; i++)
                {
                    GameObject holderGo = Instantiate(tilePrefab);
                    WheelTile holderTile = holderGo.GetComponent<WheelTile>();
                    holderTile.SetUp(tiles[i], controller);
                    holder.Add(holderTile);
                    // A bottom-centre pivot combined with a near-zero position makes each rotated
                    // tile radiate out from the wheel's centre.
                    holderTile.rectTransform.pivot = new Vector2(0.5f, 0);
                    if (holderTile.rectTransform.parent != parent)
                    {
                        holderTile.rectTransform.SetParent(parent);
                    }
                    holderTile.rectTransform.localPosition = Vector3.zero;                
                    holderTile.rectTransform.anchoredPosition = new Vector3(0.5f, 0.5f, 0);
                    holderTile.rectTransform.rotation = Quaternion.Euler(0, 0, -1 * i * angle + offsetSetUp);
                    holderTile.rectTransform.localScale = Vector3.one;
                    holderTile.gameObject.name = "Tile" + i.ToString();
                }
            }
            // Without a tilePrefab, fields ends up empty.
            fields = holder.ToArray();
        }
    }
}
