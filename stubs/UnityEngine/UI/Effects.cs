// Stand-in for the Unity engine (UnityEngine.UI): effects, masks and layout elements as plain state holders, nothing is drawn.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class BaseMeshEffect : UIBehaviour
    {
    }

    public class Shadow : BaseMeshEffect
    {
        [SerializeField]
        private Color _effectColor = new Color(0f, 0f, 0f, 0.5f);

        public Color effectColor
        {
            get { return _effectColor; }
            set { _effectColor = value; }
        }
    }

    public class Outline : Shadow
    {
    }

    public class RectMask2D : UIBehaviour
    {
        public RectTransform rectTransform
        {
            get { return transform as RectTransform; }
        }

        // Nothing is drawn, so there is nothing to clip.
        public virtual void PerformClipping()
        {
        }
    }

    public class LayoutElement : UIBehaviour
    {
        [SerializeField]
        private float _minWidth = -1f;

        public virtual float minWidth
        {
            get { return _minWidth; }
            set { _minWidth = value; }
        }
    }
}
