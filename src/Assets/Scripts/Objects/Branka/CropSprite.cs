/*
 * Shows a sprite cropped vertically by replacing its mesh with a quad whose top edge sits at a
 * fraction of the sprite's height. Awake first computes a pivot from the alignment setting. It
 * then replaces the serialized sprite with a new one cut from the sprite's texture at VerticalCrop
 * of its height. Assigning through the Sprite property runs UpdateCropping, which rewrites the
 * quad geometry and hands the sprite to the renderer. The alignment setter recomputes the pivot
 * before cropping, and OnValidate repeats both steps when values change in the editor.
 */
using System;
using UnityEngine;

namespace Assets.Scripts.Objects.Branka
{
    [Serializable]
    public class CropSprite : MonoBehaviour
    {
        public SpriteRenderer SpriteRenderer;
        [SerializeField]
        private Sprite _sprite;
        [SerializeField]
        private bool _inverted;
        [SerializeField]
        private SpriteAlignment _alignement = SpriteAlignment.TopLeft;
        /// <summary>
        /// Quad corners in the order bottom-left, bottom-right, top-left, top-right; only the top
        /// pair (indices 2 and 3) has its y rewritten.
        /// </summary>
        readonly Vector2[] _vertices = new[]
        {
            new Vector2(0f, 0f),
            new Vector2(1f, 0f),
            new Vector2(0f, 1f),
            new Vector2(1f, 1f)
        };
        /// <summary>
        /// Two triangles, 0-1-2 and 2-1-3, that together cover the quad.
        /// </summary>
        readonly ushort[] _indices = {0, 1, 2, 2, 1, 3};
        private Vector2 _pivot;

        [Range(0f, 1f)]
        public float VerticalCrop = 1f;

        public Sprite Sprite
        {
            get { return _sprite; }
            set
            {
                _sprite = value;
                UpdateCropping();
            }
        }

        public SpriteAlignment Alignement
        {
            get { return _alignement; }
            set
            {
                _alignement = value;
                UpdatePivot();
                UpdateCropping();
            }
        }

        public bool Inverted
        {
            get { return _inverted; }
            set
            {
                _inverted = value;
                UpdateCropping();
            }
        }

        private void Awake()
        {
            UpdatePivot();
            var texture = _sprite.texture;
            // Needs _sprite assigned. Example: a 256x512 texture with VerticalCrop 0.5 yields a
            // 256x256 sprite starting at the texture's bottom edge, since Rect origin (0,0) is the
            // bottom-left.
            Sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height * VerticalCrop), _pivot);
        }

        private void UpdatePivot()
        {
            // Alignments not listed here, such as Custom, leave the previous pivot in place.
            switch (_alignement)
            {
                case SpriteAlignment.TopLeft:
                    _pivot = new Vector2(0, 1);
                    break;
                case SpriteAlignment.TopCenter:
                    _pivot = new Vector2(0.5f, 1);
                    break;
                case SpriteAlignment.TopRight:
                    _pivot = new Vector2(1, 1);
                    break;
                case SpriteAlignment.LeftCenter:
                    _pivot = new Vector2(0, 0.5f);
                    break;
                case SpriteAlignment.Center:
                    _pivot = new Vector2(0.5f, 0.5f);
                    break;
                case SpriteAlignment.RightCenter:
                    _pivot = new Vector2(1, 0.5f);
                    break;
                case SpriteAlignment.BottomLeft:
                    _pivot = new Vector2(0, 0);
                    break;
                case SpriteAlignment.BottomCenter:
                    _pivot = new Vector2(0.5f, 0);
                    break;
                case SpriteAlignment.BottomRight:
                    _pivot = new Vector2(1, 0);
                    break;
            }
        }

        private void UpdateCropping()
        {
            if (Sprite != null)
            {
                var rect = Sprite.rect;
                // The top edge is placed at rect height times VerticalCrop; e.g. 256 * 0.5 = 128.
                _vertices[2].y = _vertices[3].y = rect.height * VerticalCrop;
                Sprite.OverrideGeometry(_vertices, _indices);

                // The renderer is only reassigned when it holds a different sprite.
                if (SpriteRenderer != null && SpriteRenderer.sprite != Sprite)
                {
                    SpriteRenderer.sprite = Sprite;
                }
            }
        }

        public void OnValidate()
        {
            UpdatePivot();
            UpdateCropping();
        }
    }
}
