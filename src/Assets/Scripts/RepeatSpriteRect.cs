/*
 * Tiles a sprite over a rectangle by spawning child objects that copy the host renderer's sprite,
 * sorting layer, order and color, then hides the host renderer. ResetTiles works out rows and
 * columns from the sprite's bounds and lays them out; Clear destroys what it spawned. Both run in
 * play mode and in the editor, where DestroyImmediate is used instead of Destroy. Tiles are
 * rebuilt on enable when ResetTilesOnEnable is set and destroyed on disable. Disabling also drops
 * the cached renderer, sprite and transform, so the next rebuild reads the current sprite.
 */
using UnityEngine;
using Assets.ExternalAssets.DorlaVia.EditorUtils.EditorAtributes;

namespace Assets.Scripts {

    [RequireComponent(typeof(SpriteRenderer))]
    public class RepeatSpriteRect : MonoBehaviour {

        public bool InvertedY = false;
        public Rect Dimensions = new Rect();
        public bool ResetTilesOnEnable = true;

        /// <summary>
        /// Serialized but hidden, so tiles made in the editor stay recorded with the object and
        /// Clear can still find them.
        /// </summary>
        [SerializeField, HideInInspector]
        private GameObject[] _tiles;

        private Transform _transform;
        private SpriteRenderer _spriteRenderer;
        private Sprite _sprite;

        public SpriteRenderer SpriteRenderer { get { return GetComponent<SpriteRenderer>(); } }

        private void OnEnable() {
            if (ResetTilesOnEnable) {
                ResetTiles();
            }
        }

        private void OnDisable() {
            Clear();

            _spriteRenderer = null;
            _sprite = null;
            _transform = null;
        }

        [Assets.ExternalAssets.DorlaVia.EditorUtils.EditorAtributes.ShowAsButton]
        public void ResetTiles() {

            if (_spriteRenderer == null) {
                _spriteRenderer = GetComponent<SpriteRenderer>();
            }

            if (_sprite == null) {
                _sprite = _spriteRenderer.sprite;
            }

            if (_transform == null) {
                _transform = GetComponent<Transform>();
            }

            // Tile size comes from the sprite's bounds, so the grid fits the sprite's own
            // dimensions.
            float w = _sprite.bounds.size.x;
            float h = _sprite.bounds.size.y;

            // Truncating and adding one always covers the rectangle, with spare when it divides
            // evenly: width 5 and tile width 2 give 3 columns, and width 4 also gives 3.
            int hTiles = (int)(Dimensions.width / w) + 1;
            int vTiles = (int)(Dimensions.height / h) + 1;

            int amount = vTiles * hTiles;
            // Full grid height, used only to shift rows when InvertedY is set.
            float yRange = vTiles * h;

            // Destroys the previous grid before the array is replaced, so earlier tiles are not
            // left behind.
            Clear();

            _tiles = new GameObject[amount];

            // Temporary template that each tile is cloned from; it is destroyed after the loop.
            GameObject template = new GameObject("TileSprite");
            SpriteRenderer templateRenderer = template.AddComponent<SpriteRenderer>();

            //Set sprite properties
            templateRenderer.sprite = _spriteRenderer.sprite;
            templateRenderer.sortingLayerID = _spriteRenderer.sortingLayerID;
            templateRenderer.sortingOrder = _spriteRenderer.sortingOrder;
            templateRenderer.color = _spriteRenderer.color;

            //spawn
            GameObject tile;
            Transform tileTransform;
            Vector3 pos = new Vector3();

            int tileIndex = 0;
            for (int v = 0; v < vTiles; v++) {
                for (int h2 = 0; h2 < hTiles; h2++) {
                    tile = Instantiate(template);
                    _tiles[tileIndex] = tile;
                    tileTransform = tile.transform;
                    // Column h2 sits at Dimensions.x + w*h2, and row v at Dimensions.y + h*(v+1).
                    // With h = 1, row 0 lands at Dimensions.y + 1.
                    pos.Set(Dimensions.x + w*h2, Dimensions.y + h*v + h, 0f);

                    if (InvertedY) {
                        // Moves every row down by the grid height: with 3 rows of height 1, rows
                        // at y+1..y+3 move to y-2..y.
                        pos.y -= yRange;
                    }

                    // Parent is set before localPosition, so positions are relative to this
                    // object.
                    tileTransform.parent = _transform;
                    tileTransform.localPosition = pos;
                    tileIndex++;
                }
            }

            template.SetActive(false);
            if (Application.isPlaying) {
                Destroy(template);
            } else {
                DestroyImmediate(template);
            }

            // Hides the original so only the tiles draw; Clear does not turn it back on.
            _spriteRenderer.enabled = false;
        }

        [Assets.ExternalAssets.DorlaVia.EditorUtils.EditorAtributes.ShowAsButton]
        public void Clear() {
            if (_tiles != null) {
                for (int i = 0; i < _tiles.Length; i++) {
                    if (Application.isPlaying) {
                        Destroy(_tiles[i]);
                    } else {
                        DestroyImmediate(_tiles[i]);
                    }
                }
            }
            _tiles = null;
        }

    }
}
