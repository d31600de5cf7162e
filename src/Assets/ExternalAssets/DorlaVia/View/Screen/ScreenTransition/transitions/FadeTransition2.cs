/*
 * Fades between two screenshots on a screen-sized quad drawn with a fader shader. Initialize must
 * run first, because it builds the hidden quad under the manager's transitions container and the
 * ScreenShot1 setter writes straight into that quad's material. ShowScreenOverlay shows the quad
 * tinted with fadeToColor. StartTransition drives the shader's _Progress from 0 to 1 over half of
 * duration, swaps the texture to the second screenshot, then drives _Progress back to 0.
 */
using System;
using System.Collections;
using strange.extensions.signal.impl;
using UnityEngine;
using Assets.ExternalAssets.DorlaVia.View.Screen.ScreenTransition.transitions.Cube;
using Assets.Scripts.Core;
using Assets.Scripts.Core.ExtensionMethods;

using Random = UnityEngine.Random;

namespace Assets.ExternalAssets.DorlaVia.View.Screen.ScreenTransition.transitions
{
    /// <summary>
    ///  This class uses Unity's MeshRenderer to fade one texture2D into another
    /// </summary>
    public class FadeTransition2 : IScreenTransition
    {
        public float fadedDelay;
        public Color fadeToColor = Color.black;
        public float duration = .5f;
        private GameObject _rootGameObject;
        private MeshRenderer _meshRenderer;
        private MeshFilter _meshFilter;
        private Mesh _mesh;
        private Texture2D tex1, tex2;
        private Signal _onTransitionCompleteSignal;
        private TransitionManager _manager;

        public Signal OnTransitionComplete
        {
            get { return _onTransitionCompleteSignal ?? (_onTransitionCompleteSignal = new Signal()); }
        }

        public void Initialize(TransitionManager manager)
        {
            this._manager = manager;
            _rootGameObject = new GameObject();
            _rootGameObject.name = "FadeTransition";
            _rootGameObject.transform.SetParent(manager.TransitionsContainer.transform);
            _rootGameObject.transform.localPosition = new Vector3(0, 0, 1);
            _rootGameObject.transform.localScale = _rootGameObject.transform.localScale.WithX(.5f);

            _meshFilter = _rootGameObject.AddComponent<MeshFilter>();
            _meshRenderer = _rootGameObject.AddComponent<MeshRenderer>();
            // Reading .material gives this renderer its own material instance, so later color,
            // texture and _Progress writes affect only this quad.
            _meshRenderer.material.shader = Shader.Find("prime[31]/Transitions/Fader");

            _mesh = generateQuadMesh();
            _meshFilter.mesh = _mesh;
            _meshRenderer.enabled = false;
        }

        public void ShowScreenOverlay(TransitionParams transitionParams = null)
        {
            _meshRenderer.material.color = fadeToColor;
            _meshRenderer.enabled = true;
        }

        public IEnumerator StartTransition(TransitionParams transitionParams = null)
        {
            // Each half runs on the manager's coroutine and is awaited, so the texture swap
            // happens exactly at the midpoint.
            yield return _manager.StartCoroutine(tickProgressPropertyInMaterial(duration / 2, false));
            _meshRenderer.material.mainTexture = tex2;
            yield return _manager.StartCoroutine(tickProgressPropertyInMaterial(duration / 2, true));
        }

        public IEnumerator tickProgressPropertyInMaterial(float duration, bool reverseDirection = false)
        {
            var start = reverseDirection ? 1.0f : 0;
            var end = reverseDirection ? 0f : 1.0f;
            var elapsed = 0.0f;
            while (elapsed < duration)
            {
                // Time advances by the manager's DeltaTime, not by Time.deltaTime.
                elapsed += _manager.DeltaTime;

                // Squaring elapsed/duration eases in. With duration 0.25 and deltas of 0.1,
                // progress is 0.16, then 0.64, then t is 1.44, which Mathf.Lerp clamps to exactly
                // end. A duration of zero or less skips the loop and leaves _Progress unchanged.
                var step = Mathf.Lerp(start, end, Mathf.Pow(elapsed / duration, 2));

                _meshRenderer.material.SetFloat("_Progress", step);

                yield return null;
            }
        }

        private Mesh generateQuadMesh()
        {
            float quadHeight = 5f;
            // The cast avoids integer division. The quad keeps the screen aspect: 1920x1080 gives
            // a half-width of 5 × 1.78 ≈ 8.89 around a half-height of 5, at local z 10.
            var aspect = (float) UnityEngine.Screen.width / UnityEngine.Screen.height;
            var quadWidth = quadHeight * aspect;

            // Vertices go bottom-left, top-left, bottom-right, top-right; triangles 0,1,2 and
            // 3,2,1 split the quad into two halves along its diagonal.
            var mesh = new Mesh()
            {
                vertices = new[]
                {
                    new Vector3(-quadWidth, -quadHeight, 10),
                    new Vector3(-quadWidth, quadHeight, 10),
                    new Vector3(quadWidth, -quadHeight, 10),
                    new Vector3(quadWidth, quadHeight, 10),
                },
                // Assign UV to the mesh
                uv = new Vector2[]
                {
                    new Vector2(0, 0),
                    new Vector2(0, 1f),
                    new Vector2(1f, 0),
                    new Vector2(1f, 1f),
                },
                // Assign Triangle to fill the gap between vertices
                triangles = new[]
                {
                    0, 1, 2, 3, 2, 1
                }
            };

            return mesh;
        }

        public bool UsesScreenShot1
        {
            get { return true; }
        }

        public bool UsesScreenShot2
        {
            get { return true; }
        }

        public Texture2D ScreenShot1
        {
            get { return tex1; }
            set
            {
                tex1 = value;
                // The first screenshot is shown at once; the second is only stored until the
                // midpoint of StartTransition.
                _meshRenderer.material.mainTexture = tex1;
            }
        }

        public Texture2D ScreenShot2
        {
            get { return tex2; }
            set { tex2 = value; }
        }
    }
}
