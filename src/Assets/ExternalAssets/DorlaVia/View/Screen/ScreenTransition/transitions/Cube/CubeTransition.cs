/*
 * Lays the old and new screenshots on two faces of a cube in front of the transition camera, then
 * turns the cube with Animator triggers to reveal the new screen. SetToPreAnimationState records
 * the direction, which is Left unless params are given. The ScreenShot1 setter lays the cube out
 * for that direction. StartAnimation lays it out again for the actual direction before firing the
 * matching trigger. UpdateCube sizes each face to fill the camera view at DistanceFromCamera and
 * places the front face on that plane.
 */
using Assets.Scripts.Core;
using UnityEngine;

namespace Assets.ExternalAssets.DorlaVia.View.Screen.ScreenTransition.transitions.Cube
{
    public class CubeTransition : AnimatorTransition
    {
        /// <summary>
        /// Trigger names are hashed once, so SetTrigger never hashes strings per call; they must
        /// match trigger parameters in the Animator controller.
        /// </summary>
        private static int animateLeft = Animator.StringToHash("Left");
        private static int animateRight = Animator.StringToHash("Right");
        private static int animateUp = Animator.StringToHash("Up");
        private static int animateDown = Animator.StringToHash("Down");

        public Transform CubeTransform;

        /// <summary>
        /// Depth in world units along the camera's view at which the front face is placed and sized
        /// to fill the viewport.
        /// </summary>
        public float DistanceFromCamera = 6;

        /// <summary>
        /// Shared between SetToPreAnimationState and the ScreenShot1 setter, so the layout made
        /// before the animation matches the direction recorded beforehand.
        /// </summary>
        private TransitionParams.AnimationDirection _currentDirection = TransitionParams.AnimationDirection.Left;

        public override void SetToPreAnimationState(TransitionParams transitionParams = null)
        {
            base.SetToPreAnimationState(transitionParams);
            _currentDirection = TransitionParams.AnimationDirection.Left;
            if (transitionParams != null)
            {
                _currentDirection = transitionParams.Direction;
            }
        }

        public override Texture2D ScreenShot1
        {
            set
            {
                base.ScreenShot1 = value;
                // The layout is redone after the base stores the screenshot; UpdateCube reads the
                // bounds of SpriteRenderer1.sprite, so that sprite must be present by now.
                UpdateCube(_currentDirection, Manager.TransitionCamera);
            }
        }

        protected override void StartAnimation(TransitionParams transitionParams)
        {
            base.StartAnimation(transitionParams);
            if (transitionParams != null)
            {
                // The layout is refreshed before the trigger so the animation starts from a cube
                // arranged for this direction.
                UpdateCube(transitionParams.Direction, Manager.TransitionCamera);
                switch (transitionParams.Direction)
                {
                    case TransitionParams.AnimationDirection.Left:
                        Animator.SetTrigger(animateLeft);
                        break;
                    case TransitionParams.AnimationDirection.Right:
                        Animator.SetTrigger(animateRight);
                        break;
                    case TransitionParams.AnimationDirection.Up:
                        Animator.SetTrigger(animateUp);
                        break;
                    case TransitionParams.AnimationDirection.Down:
                        Animator.SetTrigger(animateDown);
                        break;
                }
            }
            else
            {
                UpdateCube(TransitionParams.AnimationDirection.Left, Manager.TransitionCamera);
                Animator.SetTrigger(animateLeft);
            }
        }

        private void UpdateCube(TransitionParams.AnimationDirection direction, Camera camera)
        {
            var leftCube = SpriteRenderer1.gameObject.transform;
            var rightCube = SpriteRenderer2.gameObject.transform;

            //---dynamic sprite scaling---
            var spriteScale = new Vector3(0, 0, DistanceFromCamera);
            // The viewport corners (0,0) and (1,1), projected at the face depth, give the visible
            // world rectangle; for a perspective camera with a 60° vertical field of view at depth
            // 6 this is about 6.93 high, and 12.32 wide at 16:9.
            var visibleHolderPosMin = camera.ViewportToWorldPoint(spriteScale);
            spriteScale.Set(1, 1, DistanceFromCamera);
            var visibleHolderPosMax = camera.ViewportToWorldPoint(spriteScale);

            var visibleWidth = visibleHolderPosMax.x - visibleHolderPosMin.x;
            var visibleHeight = visibleHolderPosMax.y - visibleHolderPosMin.y;

            //using local positions, that means relative to CubeTransform
            var leftSize = SpriteRenderer1.sprite.bounds.size;
            // The scale makes the sprite's bounds match the visible rectangle, e.g. bounds of 10
            // by 5.63 against 12.32 by 6.93 give about 1.23 on both axes.
            leftCube.localScale = new Vector3(visibleWidth / leftSize.x, visibleHeight / leftSize.y, 1);
            // When the second renderer has no sprite yet, the first sprite's size is used so the
            // division never reads a null sprite.
            var rightSize = SpriteRenderer2.sprite != null
                ? SpriteRenderer2.sprite.bounds.size
                : leftSize;
            rightCube.localScale = new Vector3(visibleWidth / rightSize.x, visibleHeight / rightSize.y, 1);

            switch (direction)
            {
                case TransitionParams.AnimationDirection.Left:
                    //this is the default cube rotation [Left]
                    CubeTransform.localRotation = Quaternion.identity;
                    break;
                case TransitionParams.AnimationDirection.Right:
                    // Turning the cube 90° about Y and swapping the local roles makes the second
                    // renderer the front face and the first the side face.
                    CubeTransform.localRotation = Quaternion.Euler(0, 90, 0);
                    var tmp = leftCube;
                    leftCube = rightCube;
                    rightCube = tmp;
                    break;
                case TransitionParams.AnimationDirection.Up:
                    CubeTransform.localRotation = Quaternion.identity;
                    break;
                case TransitionParams.AnimationDirection.Down:
                    // Down does the same about X; Up keeps the Left arrangement with no swap.
                    CubeTransform.localRotation = Quaternion.Euler(90, 0, 0);
                    tmp = leftCube;
                    leftCube = rightCube;
                    rightCube = tmp;
                    break;
            }

            //Set cube transform deep into the camera by the size of the cube and correct half (0.5,0.5) of the cude size to ensure cube is at the screen center
            if (direction == TransitionParams.AnimationDirection.Left || direction == TransitionParams.AnimationDirection.Right)
            {
                // For horizontal turns the cube edge equals the visible width; width 12 gives
                // halfSize 6, the cube centre at depth 12 and the front face at local z -6, i.e.
                // at depth 6 where its scale fills the view.
                var halfSize = visibleWidth/2f;
                
                CubeTransform.localPosition = new Vector3(0, 0, DistanceFromCamera + halfSize);
                //and 0.5 texture size and move back
                leftCube.localPosition = new Vector3(0, 0, -halfSize);
                // The side face sits on the cube's +X side, turned -90° about Y.
                rightCube.localPosition = new Vector3(halfSize, 0, 0);
                leftCube.localRotation = Quaternion.identity;
                rightCube.localRotation = Quaternion.Euler(0, -90, 0);
            }
            else // Up / Down
            {
                // Vertical turns use the visible height as the cube edge instead.
                var halfSize = visibleHeight / 2f;
                
                CubeTransform.localPosition = new Vector3(0, 0, DistanceFromCamera + halfSize);
                //and 0.5 texture size and move back
                leftCube.localPosition = new Vector3(0, 0, -halfSize);
                // The second face sits on the cube's underside, turned -90° about X.
                rightCube.localPosition = new Vector3(0, -halfSize, 0);
                leftCube.localRotation = Quaternion.identity;
                rightCube.localRotation = Quaternion.Euler(-90, 0, 0);
            }
        }

        /// <summary>
        /// Binds the cube to this transform and gives it an Animator plus two direct children,
        /// OldScreen and NewScreen, each with a SpriteRenderer; an existing child is reused only
        /// when its parent is the cube itself, otherwise a new one is created under it.
        /// </summary>
        private void InitializeStructure()
        {
            CubeTransform = transform;
            Animator = CubeTransform.GetOrAddComponent<Animator>();
            var leftSide = CubeTransform.Find("OldScreen");
            if (leftSide != null && leftSide.parent == CubeTransform)
            {
                SpriteRenderer1 = leftSide.GetOrAddComponent<SpriteRenderer>();
            }
            else
            {
                //create new sprite holder
                leftSide = new GameObject("OldScreen").transform;
                leftSide.parent = CubeTransform;
                SpriteRenderer1 = leftSide.GetOrAddComponent<SpriteRenderer>();
            }
            var rightSide = CubeTransform.Find("NewScreen");
            if (rightSide != null && rightSide.parent == CubeTransform)
            {
                SpriteRenderer2 = rightSide.GetOrAddComponent<SpriteRenderer>();
            }
            else
            {
                //create new sprite holder
                rightSide = new GameObject("NewScreen").transform;
                rightSide.parent = CubeTransform;
                SpriteRenderer2 = rightSide.GetOrAddComponent<SpriteRenderer>();
            }
        }
    }
}
