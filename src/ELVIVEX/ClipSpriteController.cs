using UnityEngine;

namespace ELVIVEX
{
    /// <summary>
    /// The size of its sprite and the lowest part of it (0 to 1) that is shown.
    /// </summary>
    [RequireComponent(typeof(SpriteRenderer))]
    public class ClipSpriteController : MonoBehaviour
    {
        [Range(0f, 1f)]
        [SerializeField] private float _minY;

        private SpriteRenderer _renderer;

        public Vector2 SpriteSize
        {
            get
            {
                if (_renderer == null)
                    _renderer = GetComponent<SpriteRenderer>();
                return _renderer.sprite != null ? (Vector2)_renderer.sprite.bounds.size : Vector2.zero;
            }
        }

        public float MinY
        {
            get { return _minY; }
            set { _minY = Mathf.Clamp01(value); }
        }
    }
}
