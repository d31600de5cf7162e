/*
 * Drives a bar graphic whose visible height follows a ratio clamped to 0..1. The ratio maps
 * linearly onto MinHeight..MaxHeight, and that height places the front and back masks, sets their
 * sizes with a vertical offset between them, moves the arrow and widens the shadow. Awake caches
 * the rect transforms of the assigned masks and arrow, then applies the serialized inverted flag.
 * Mask positions and the arrow only follow height changes after Awake has cached them. Arrow
 * sprite swaps and animator triggers are separate from the height path.
 */
using Assets.ExternalAssets.DorlaVia.EditorUtils.EditorAtributes;
using Assets.Scripts.Core.ExtensionMethods;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Objects.Branka
{
    public class BrankaUIController : MonoBehaviour
    {
        public bool IsInverted;

        /// <summary>
        /// Backing field for HeightRatio; editing it in the inspector changes the value but does
        /// not redraw, since only the property setter calls UpdateGraphic.
        /// </summary>
        [RangeAttribute(0, 1)]
        [SerializeField]
        [Space(10)]
        private float _heightRatio = 1;

        [Header("Mask")]
        public RectMask2D FrontMask;
        public RectMask2D BackMask;

        [Header("Image (Under Mask)")]
        public Image FrontImage;
        public Image BackImage;
        /// <summary>
        /// Graphic height at ratio 0; MaxHeight is the height at ratio 1.
        /// </summary>
        public float MinHeight;

        [Header("Arrow")]
        public Image ArrowImage;

        public Sprite GreenArrowImage;
        public Sprite RedArrowImage;
        private RectTransform _arrowTransform;
        /// <summary>
        /// Added to the height when placing the masks, but not when placing the arrow.
        /// </summary>
        public float OffsetGraphicTop = 27;
        /// <summary>
        /// The front mask is made this much taller, and the back mask this much shorter, than the
        /// shared top position.
        /// </summary>
        public float OffsetBackFrontVertical = 13;
        public float MaxHeight = 295;


        [Header("Shadow")]
        public RectTransform ShadowTransform;

        /// <summary>
        /// Shadow x scale at ratio 0 and ratio 1, interpolated between them.
        /// </summary>
        public float MinShadowScale = 0.8f;
        public float MaxShadowScale = 1.3f;
        private RectTransform _frontRectTransform;
        private RectTransform _backRectTransform;
        private Animator _brankaAnimator;

        public float HeightRatio
        {
            get { return _heightRatio; }
            set { SetHeightRatio(value); }
        }

        private void Awake()
        {
            // May be null; BlinkRed and BlinkGreen then do nothing.
            _brankaAnimator = GetComponent<Animator>();

            if (FrontMask)
            {
                _frontRectTransform = FrontMask.rectTransform;
            }

            if (BackMask)
            {
                _backRectTransform = BackMask.rectTransform;
            }

            if (ArrowImage)
            {
                _arrowTransform = ArrowImage.rectTransform;
            }

            // Must run after the transforms are cached, because SetInverted only flips the mask
            // transforms that are non-null here.
            SetInverted(IsInverted);
        }

        public void SetArrowColor(bool isGreen)
        {
            if (ArrowImage != null)
            {
                if (isGreen)
                {
                    ArrowImage.sprite = GreenArrowImage;
                }
                else
                {
                    ArrowImage.sprite = RedArrowImage;
                }
            }
        }

        public void BlinkRed()
        {
            if (_brankaAnimator != null)
            {
                _brankaAnimator.SetTrigger("red");

            }
        }

        public void BlinkGreen()
        {
            if (_brankaAnimator != null)
            {
                _brankaAnimator.SetTrigger("green");
            }
        }

        [ShowAsButton("Set max height to sprite height minus OffsetGraphicTop and OffsetBackFrontVertical")]
        public void SetMaxHeightToSpriteHeight()
        {
            // Needs FrontImage and its sprite assigned. Example: a 335-pixel-high sprite with
            // offsets 27 and 13 gives 335 - 40 = 295.
            MaxHeight = FrontImage.sprite.rect.height - (OffsetGraphicTop + OffsetBackFrontVertical);
            UpdateGraphic();
        }

        public void SetInverted(bool inverted)
        {
            // The x scale is replaced, not multiplied, so an existing x scale of 2 becomes 1 or
            // -1.
            var xScale = inverted ? -1 : 1;
            transform.localScale = transform.localScale.WithX(xScale);
            // Children get the same sign, so each flipped child has a net world x scale of +1
            // under a flipped root: its position is mirrored but its content is not.
            if (_frontRectTransform)
            {
                _frontRectTransform.localScale = _frontRectTransform.localScale.WithX(xScale);
            }

            if (_backRectTransform)
            {
                _backRectTransform.localScale = _backRectTransform.localScale.WithX(xScale);
            }

            if (FrontImage)
            {
                FrontImage.rectTransform.localScale = FrontImage.rectTransform.localScale.WithX(xScale);
            }

            if (BackImage)
            {
                BackImage.rectTransform.localScale = BackImage.rectTransform.localScale.WithX(xScale);
            }

            IsInverted = inverted;
        }

        private void SetHeightRatio(float value)
        {
            // Out-of-range input is clamped rather than rejected, so -0.2 stores 0 and 1.5 stores
            // 1.
            if (value < 0)
            {
                value = 0;
            }
            else if (value > 1)
            {
                value = 1;
            }
            _heightRatio = value;
            UpdateGraphic();
        }

        private void UpdateGraphic()
        {
            // Linear mapping; with MinHeight 0, MaxHeight 295 and ratio 0.5 the height is 147.5.
            var height = MinHeight + (MaxHeight - MinHeight) * _heightRatio;
            if (_frontRectTransform != null)
            {
                // Both masks share the same top position. In the example with OffsetGraphicTop 27,
                // it is 147.5 + 27 = 174.5.
                _frontRectTransform.anchoredPosition = _frontRectTransform.anchoredPosition.WithY(height + OffsetGraphicTop);
            }

            if (_backRectTransform != null)
            {
                _backRectTransform.anchoredPosition = _backRectTransform.anchoredPosition.WithY(height + OffsetGraphicTop);
            }

            if (FrontMask != null)
            {
                // Front mask height is 174.5 + 13 = 187.5 in the example, and the back mask below
                // is 174.5 - 13 = 161.5.
                FrontMask.rectTransform.sizeDelta = FrontMask.rectTransform.sizeDelta.WithY(height + OffsetGraphicTop + OffsetBackFrontVertical);
            }

            if (BackMask != null)
            {
                BackMask.rectTransform.sizeDelta = BackMask.rectTransform.sizeDelta.WithY(height + OffsetGraphicTop - OffsetBackFrontVertical);
            }
            
            if (ShadowTransform != null)
            {
                // Only x is scaled; at ratio 0.5 with defaults it is 0.8 + 0.5 * 0.5 = 1.05.
                ShadowTransform.localScale = ShadowTransform.localScale
                    .WithX(MinShadowScale + (MaxShadowScale - MinShadowScale) * _heightRatio);
            }

            if (_arrowTransform != null)
            {
                // The arrow sits at the raw height with no top offset, 147.5 in the example.
                _arrowTransform.anchoredPosition = _arrowTransform.anchoredPosition.WithY(height);
            }
        }
    }
}
