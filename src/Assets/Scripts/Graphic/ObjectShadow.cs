/*
 * Scales a shadow sprite by how high its target is above it and keeps the shadow under the target
 * horizontally. The scale runs from the upper limits at MinHeight down to the lower limits at
 * MaxHeight, using deltas precomputed in Awake.
 */
using Assets.Scripts.Core.ExtensionMethods;
using DorlaVia.Utils;
using UnityEngine;

namespace Assets.Scripts.Graphic
{
    /// <summary>
    /// Updates shadow scale to be bigger / smaller with target to shadow casted height change
    /// </summary>
    [RequireComponent(typeof(SpriteRenderer))]
    [ExecuteInEditMode]
    public class ObjectShadow : MonoBehaviour
    {
        public Transform Target;
        public bool Follow = true;

        public Vector2 ScaleXLimits = new Vector2(0.5f, 1.0f);
        public Vector2 ScaleYLimits = new Vector2(0.5f, 1.0f);

        public float MinHeight, MaxHeight;

        Transform _transform;
        float _scaleXDelta;
        float _scaleYDelta;
        /// <summary>
        /// Computed only in Awake, so edits to the limits or heights take effect after the next
        /// Awake.
        /// </summary>
        float _oneOverHeightDelta;

        void Awake()
        {
            _transform = transform;
            RecalculateDeltas();
        }

        void Update()
        {
            if (Follow && Target != null)
            {
                float height = Target.position.y - _transform.position.y;
                // Example: MinHeight 0, MaxHeight 4, X limits 0.5 to 1 and a height of 1 give a
                // factor of 1 - 0.25 = 0.75, so the X scale is 0.5 + 0.5 × 0.75 = 0.875.
                float factor = 1.0f - MathHelper.Saturate((height - MinHeight) * _oneOverHeightDelta);

                _transform.localScale = new Vector3(
                    ScaleXLimits.x + _scaleXDelta * factor,
                    ScaleYLimits.x + _scaleYDelta * factor);

                _transform.position = _transform.position.WithX(Target.position.x);
            }
        }

        void RecalculateDeltas()
        {
            _scaleXDelta = ScaleXLimits.y - ScaleXLimits.x;
            _scaleYDelta = ScaleYLimits.y - ScaleYLimits.x;
            float heightDelta = MaxHeight - MinHeight;
            if (heightDelta == 0)
            {
                _oneOverHeightDelta = 1e-6f;
            }
            else
            {
                _oneOverHeightDelta = 1.0f / (MaxHeight - MinHeight);
            }
        }

    }
}
