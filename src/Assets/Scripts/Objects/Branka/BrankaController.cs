/*
 * Sets a goal's height from a 0-to-1 ratio between MinHeight and MaxHeight, in the editor as well
 * as at runtime. Each change crops the front and back clip sprites, widens the shadow and raises
 * the container to the matching height. Assigning HeightRatio clamps the value and redraws, and
 * inspector edits redraw through OnValidate.
 */
using Assets.Scripts.Core.ExtensionMethods;
using Assets.ExternalAssets.DorlaVia.EditorUtils.EditorAtributes;
using UnityEngine;
using ELVIVEX;

namespace Assets.Scripts.Objects.Branka
{
    [ExecuteInEditMode]
    public class BrankaController : MonoBehaviour
    {
        public Transform ContainerTransform;
        public ClipSpriteController FrontGraphic;
        public ClipSpriteController BackGraphic;

        [Header("Shadow")]
        public Transform ShadowTransform;

        public float OffsetGraphicTop = 0.27f;
        public float OffsetBackFrontVertical = 0.13f;

        public float MinHeight = 1.8f;
        public float MaxHeight = 2.6f;

        public float MinShadowScale = 0.9f;
        public float MaxShadowScale = 1.3f;

        [Range(0,1)]
        [SerializeField]
        private float _heightRatio = 1f;

        /// <summary>
        /// The setter clamps the ratio, so 1.4 is stored as 1 and -0.2 as 0.
        /// </summary>
        public float HeightRatio
        {
            get
            {
                return _heightRatio;
            }
            set
            {
                SetHeightRatio(value);
            }
        }

        public Vector3 GetBrankaGoalPoint()
        {
            // This is the goal's position raised by the same height as GetHeight. With MinHeight
            // 1.8, MaxHeight 2.6 and a ratio of 0.5, it is 2.2 above the goal.
            return transform.position.WithY(transform.position.y + (MaxHeight - MinHeight) * HeightRatio + MinHeight);
        }

        public float GetHeight()
        {
            return MinHeight + (MaxHeight - MinHeight) * _heightRatio;
        }

        [ShowAsButton("Set max height to sprite height minus OffsetGraphicTop and OffsetBackFrontVertical")]
        public void SetMaxHeightToSpriteHeight()
        {
            // This makes the front MinY exactly 0 at ratio 1, because 1 - (top + MaxHeight +
            // vertical) / size = 1 - size / size.
            MaxHeight = FrontGraphic.SpriteSize.y - OffsetGraphicTop - OffsetBackFrontVertical;

            UpdateGraphic();
        }

        void OnValidate()
        {
            UpdateGraphic();
        }

        void SetHeightRatio(float value)
        {
            if(value < 0f)
            {
                value = 0f;
            }
            else if(value > 1f)
            {
                value = 1f;
            }

            _heightRatio = value;

            UpdateGraphic();
        }

        void UpdateGraphic()
        {
            // If either graphic is unassigned, nothing is updated, including the shadow and
            // container.
            if(FrontGraphic == null || BackGraphic == null)
            {
                return;
            }

            var heightOffset = MinHeight + (MaxHeight - MinHeight) * _heightRatio;

            // MinY is the cropped height as a fraction of each sprite's height. The front adds the
            // vertical offset and the back subtracts it. With a size of 3, offsets of 0.27 and
            // 0.13 and a height of 2.2, the front gets 1 - 2.6/3 ≈ 0.133 and the back 1 - 2.34/3 =
            // 0.22.
            FrontGraphic.MinY = 1 - (OffsetGraphicTop + heightOffset + OffsetBackFrontVertical) / FrontGraphic.SpriteSize.y;
            BackGraphic.MinY = 1 - (OffsetGraphicTop + heightOffset - OffsetBackFrontVertical) / BackGraphic.SpriteSize.y;
            
            if (ShadowTransform != null)
            {
                // The shadow's x scale goes linearly from 0.9 at ratio 0 to 1.3 at ratio 1.
                ShadowTransform.localScale = ShadowTransform.localScale.WithX(MinShadowScale + (MaxShadowScale - MinShadowScale) * _heightRatio);
            }

            ContainerTransform.localPosition = ContainerTransform.localPosition.WithY(heightOffset);
        }
    }
}
