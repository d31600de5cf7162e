/*
 * Places a tutorial arrow on a target object: it reparents itself under the target, then rotates,
 * offsets and scales itself according to the chosen direction. Start applies this once when
 * Enabled is set. Initialize only stores the settings, so if it runs after Start, SetArrow has to
 * be called again to apply them.
 */
using UnityEngine;
using Assets.ExternalAssets.DorlaVia.EditorUtils.EditorAtributes;
using Assets.Scripts.Core.ExtensionMethods;


namespace Assets.Scripts.Objects
{
    public class TutorialArrowController : MonoBehaviour
    {
        public enum ArrowDirection
        {
            ToDown,
            ToUp,
            ToLeft,
            ToRight
        }
        public GameObject TargetObject;
        public ArrowDirection Direction;
        public bool Enabled = true;
        public Vector3 Scale = Vector3.one;
        public float OffsetFromCenter;

        /// <summary>
        /// Local position the offset is measured from; restoring it on each call keeps repeated
        /// SetArrow calls from stacking offsets.
        /// </summary>
        private Vector3 StartPosition;

        private void Start()
        {
            if(Enabled)
                SetArrow();
        }

        /// <summary>
        /// метод для корректной установки стрелки из кода, тк в плей мод нет обращения к статическим данным редактора
        /// </summary>
        public void Initialize(GameObject targetObject, Vector3 scale, float offsetFromCenter = 0f, ArrowDirection direction = ArrowDirection.ToDown)
        {
            TargetObject = targetObject;
            Scale = scale;
            OffsetFromCenter = offsetFromCenter;
            Direction = direction;
            StartPosition = transform.localPosition;
        }

        [ShowAsButton]
        public void SetArrow()
        {
            // Reparents only when the arrow is not already under the target; the local position
            // after reparenting becomes the new base, and the arrow is moved last among the
            // target's children.
            if (TargetObject != null && transform.parent != TargetObject.transform)
            {
                transform.SetParent(TargetObject.transform);
                transform.SetAsLastSibling();
                StartPosition = transform.localPosition;
            }

            transform.localPosition = StartPosition;

                // World rotation is reset first, so the direction angle is absolute rather than
                // added to the previous one.
                transform.rotation = Quaternion.identity;

                switch (Direction)
                {
                    case ArrowDirection.ToDown:
                        transform.Rotate(new Vector3(0, 0, 0));
                        // Up and down shift along y, left and right along x, with opposite signs
                        // for opposite directions; e.g. an offset of 50 with ToUp moves the arrow
                        // 50 units down.
                        transform.localPosition = transform.localPosition.WithY(transform.localPosition.y + OffsetFromCenter);
                        break;
                    case ArrowDirection.ToUp:
                        transform.Rotate(new Vector3(0, 0, 180));
                        transform.localPosition = transform.localPosition.WithY(transform.localPosition.y - OffsetFromCenter); 
                        break;
                    case ArrowDirection.ToLeft:
                        transform.Rotate(new Vector3(0, 0, -90));
                        transform.localPosition = transform.localPosition.WithX(transform.localPosition.x + OffsetFromCenter); 
                        break;
                    case ArrowDirection.ToRight:
                        transform.Rotate(new Vector3(0, 0, 90));
                        transform.localPosition = transform.localPosition.WithX(transform.localPosition.x - OffsetFromCenter);
                        break;
                    default:
                        throw new System.ArgumentOutOfRangeException();
                }
                // The Y scale is always the negative of Scale.y.
                transform.localScale = Scale.WithY(Scale.y*-1);
           }
    }
}
