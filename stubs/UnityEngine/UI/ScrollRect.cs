// Stand-in for the Unity engine (UnityEngine.UI): a scroll view whose position is read from its content's rect; nothing is drawn and no input is read.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class ScrollRect : UIBehaviour
    {
        [Serializable]
        public class ScrollRectEvent : UnityEvent<Vector2>
        {
        }

        public RectTransform content;
        public RectTransform viewport;

        private ScrollRectEvent _onValueChanged = new ScrollRectEvent();
        private RectTransform _trackedContent;
        private Vector2 _lastPosition;

        public ScrollRectEvent onValueChanged
        {
            get { return _onValueChanged; }
            set { _onValueChanged = value; }
        }

        public float verticalNormalizedPosition
        {
            get { return GetNormalized(1); }
            set { SetNormalized(value, 1); }
        }

        private Vector2 normalizedPosition
        {
            get { return new Vector2(GetNormalized(0), GetNormalized(1)); }
        }

        private RectTransform ViewRect
        {
            get { return viewport != null ? viewport : transform as RectTransform; }
        }

        // Min and size of the view and of the content along one axis, both in the view's local space.
        private void Measure(int axis, out float viewMin, out float viewSize, out float contentMin, out float contentSize)
        {
            RectTransform view = ViewRect;
            Rect viewRect = view != null ? view.rect : new Rect(0f, 0f, 0f, 0f);
            viewMin = axis == 0 ? viewRect.xMin : viewRect.yMin;
            viewSize = axis == 0 ? viewRect.width : viewRect.height;
            contentMin = viewMin;
            contentSize = viewSize;
            if (content == null || view == null)
            {
                return;
            }
            Vector3[] corners = new Vector3[4];
            content.GetWorldCorners(corners);
            float min = float.MaxValue;
            float max = float.MinValue;
            foreach (Vector3 corner in corners)
            {
                Vector3 local = view.InverseTransformPoint(corner);
                float v = axis == 0 ? local.x : local.y;
                min = Mathf.Min(min, v);
                max = Mathf.Max(max, v);
            }
            contentMin = min;
            contentSize = max - min;
        }

        private float GetNormalized(int axis)
        {
            float viewMin, viewSize, contentMin, contentSize;
            Measure(axis, out viewMin, out viewSize, out contentMin, out contentSize);
            float hidden = contentSize - viewSize;
            if (hidden <= 0f)
            {
                return viewMin > contentMin ? 1f : 0f;
            }
            return (viewMin - contentMin) / hidden;
        }

        private void SetNormalized(float value, int axis)
        {
            if (content == null)
            {
                return;
            }
            float viewMin, viewSize, contentMin, contentSize;
            Measure(axis, out viewMin, out viewSize, out contentMin, out contentSize);
            float shift = viewMin - value * (contentSize - viewSize) - contentMin;
            if (Mathf.Abs(shift) <= 0.01f)
            {
                return;
            }
            RectTransform view = ViewRect;
            Vector3 from = view.TransformPoint(Vector3.zero);
            Vector3 to = view.TransformPoint(axis == 0 ? new Vector3(shift, 0f, 0f) : new Vector3(0f, shift, 0f));
            content.position += to - from;
        }

        protected virtual void OnEnable()
        {
            _trackedContent = content;
            _lastPosition = normalizedPosition;
        }

        // Like Unity, reports a move of the content once per frame, after the scripts' updates.
        protected virtual void LateUpdate()
        {
            // Reports only changes of the normalized position and never moves the content itself.
            // Unity's LateUpdate also fires when the content's or view's bounds change, keeps
            // inertia after a drag and, under its default elastic movement, springs the content
            // back within the view.
            Vector2 position = normalizedPosition;
            if (content != _trackedContent)
            {
                _trackedContent = content;
                _lastPosition = position;
            }
            else if (position != _lastPosition)
            {
                _lastPosition = position;
                _onValueChanged.Invoke(position);
            }
        }
    }
}
