/*
 * A serializable set of RectTransform layout values that LoadTo copies onto a transform in one
 * call; the defaults give a 100 by 100 box centred on its anchor at normal scale.
 */
using UnityEngine;

namespace Assets.Scripts.Core.Graphic
{
    [System.Serializable]
    public class RectTransformPreset
    {
        public Vector2 AnchorMin = new Vector2(0.5f, 0.5f);
        public Vector2 AnchorMax = new Vector2(0.5f, 0.5f);
        public Vector2 Pivot = new Vector2(0.5f, 0.5f);
        public Vector2 AnchoredPosition;
        public Vector2 SizeDelta = new Vector2(100f, 100f);
        public Vector3 Scale = Vector3.one;

        /// <summary>
        /// Anchors and pivot are set before position and size, which are measured relative to them.
        /// </summary>
        public void LoadTo(RectTransform rectTransform)
        {
            rectTransform.anchorMin = AnchorMin;
            rectTransform.anchorMax = AnchorMax;
            rectTransform.pivot = Pivot;
            rectTransform.anchoredPosition = AnchoredPosition;
            rectTransform.sizeDelta = SizeDelta;
            rectTransform.localScale = Scale;
        }
    }
}
