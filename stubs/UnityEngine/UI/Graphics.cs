// Stand-in for the Unity engine (UnityEngine.UI): plain state holders, nothing is drawn.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Graphic : UIBehaviour
    {
        private static Material s_DefaultMaterial;

        [SerializeField]
        private Color _color = Color.white;
        [SerializeField]
        private Material _material;

        public virtual Color color
        {
            get { return _color; }
            set { _color = value; }
        }

        public virtual Material material
        {
            get { return _material != null ? _material : defaultMaterial; }
            set { _material = value; }
        }

        public virtual Material defaultMaterial
        {
            get
            {
                if (s_DefaultMaterial == null)
                {
                    s_DefaultMaterial = new Material(Shader.Find("UI/Default")) { name = "Default UI Material" };
                }
                return s_DefaultMaterial;
            }
        }

        public RectTransform rectTransform
        {
            get { return transform as RectTransform; }
        }
    }

    public class MaskableGraphic : Graphic
    {
    }

    public class Text : MaskableGraphic
    {
        [SerializeField]
        private string _text = "";

        public virtual string text
        {
            get { return _text; }
            set { _text = value ?? ""; }
        }
    }

    public class Image : MaskableGraphic
    {
        public enum Type
        {
            /// <summary>
            /// Filled is the only value here, so it is 0 and a new Image starts Filled; in Unity it
            /// is 3 and a new Image starts Simple.
            /// </summary>
            Filled
        }

        [SerializeField]
        private Sprite _sprite;
        [SerializeField]
        private Type _type;
        [SerializeField]
        private float _fillAmount = 1f;

        public Sprite sprite
        {
            get { return _sprite; }
            set { _sprite = value; }
        }

        public Type type
        {
            get { return _type; }
            set { _type = value; }
        }

        public float fillAmount
        {
            get { return _fillAmount; }
            set { _fillAmount = Mathf.Clamp01(value); }
        }

        public void SetNativeSize()
        {
            RectTransform rt = rectTransform;
            if (sprite == null || rt == null)
            {
                return;
            }
            rt.anchorMax = rt.anchorMin;
            // Uses the sprite rect's size as it is, while Unity divides it by the image's
            // pixelsPerUnit.
            rt.sizeDelta = new Vector2(sprite.rect.width, sprite.rect.height);
        }
    }

    public class RawImage : MaskableGraphic
    {
        [SerializeField]
        private Texture _texture;

        public Texture texture
        {
            get { return _texture; }
            set { _texture = value; }
        }
    }
}
