// Stand-in for the Unity engine (renderers, sprites, meshes): plain state holders, nothing is drawn.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Unity also has Custom, which this stub lacks.
    /// </summary>
    public enum SpriteAlignment
    {
        Center = 0,
        TopLeft = 1,
        TopCenter = 2,
        TopRight = 3,
        LeftCenter = 4,
        RightCenter = 5,
        BottomLeft = 6,
        BottomCenter = 7,
        BottomRight = 8
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public Rect textureRect
        {
            get { return rect; }
        }
        public bool packed
        {
            get { return false; }
        }
        public Vector2 pivot { get; private set; }
        public float pixelsPerUnit { get; private set; }

        public Bounds bounds
        {
            get
            {
                var size = new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0f);
                var center = new Vector3((rect.width / 2f - pivot.x) / pixelsPerUnit, (rect.height / 2f - pivot.y) / pixelsPerUnit, 0f);
                return new Bounds(center, size);
            }
        }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return Create(texture, rect, pivot, 100f);
        }

        // pivot is given relative to the rect (0..1) and kept in pixels, as Sprite.pivot reports it.
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
        {
            if (texture == null)
            {
                throw new ArgumentNullException(nameof(texture));
            }
            return new Sprite
            {
                texture = texture,
                rect = rect,
                pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height),
                pixelsPerUnit = pixelsPerUnit
            };
        }

        /// <summary>
        /// The geometry is ignored here. Unity replaces the sprite's vertices and triangles with
        /// the given ones.
        /// </summary>
        public void OverrideGeometry(Vector2[] vertices, ushort[] triangles)
        {
        }
    }

    public class Renderer : Component
    {
        [SerializeField] private bool m_Enabled = true;
        [SerializeField] private Material m_SharedMaterial;
        [SerializeField] private int m_SortingOrder;
        [SerializeField] private int m_SortingLayerID;
        private Material m_OwnMaterial;

        public bool enabled
        {
            get { return m_Enabled; }
            set { m_Enabled = value; }
        }

        public Material sharedMaterial
        {
            get { return m_SharedMaterial; }
            set { m_SharedMaterial = value; }
        }

        // Like Unity, the first read gives this renderer its own copy of the shared material.
        public Material material
        {
            get
            {
                if (m_OwnMaterial == null || m_OwnMaterial != m_SharedMaterial)
                {
                    m_OwnMaterial = m_SharedMaterial != null ? new Material(m_SharedMaterial) : new Material(Shader.Find(DefaultShader));
                    m_OwnMaterial.name += " (Instance)";
                    m_SharedMaterial = m_OwnMaterial;
                }
                return m_OwnMaterial;
            }
            set { m_SharedMaterial = m_OwnMaterial = value; }
        }

        public int sortingOrder
        {
            get { return m_SortingOrder; }
            set { m_SortingOrder = value; }
        }

        /// <summary>
        /// This is kept apart from sortingLayerID here. In Unity, setting either one changes the
        /// other.
        /// </summary>
        public string sortingLayerName { get; set; }

        public int sortingLayerID
        {
            get { return m_SortingLayerID; }
            set { m_SortingLayerID = value; }
        }

        internal virtual string DefaultShader
        {
            get { return "Standard"; }
        }
    }

    public class SpriteRenderer : Renderer
    {
        [SerializeField] private Sprite m_Sprite;
        [SerializeField] private Color m_Color = Color.white;

        public SpriteRenderer()
        {
            sharedMaterial = DefaultMaterial;
        }

        private static Material s_Default;

        private static Material DefaultMaterial
        {
            get { return s_Default != null ? s_Default : (s_Default = new Material(Shader.Find("Sprites/Default")) { name = "Sprites-Default" }); }
        }

        public Sprite sprite
        {
            get { return m_Sprite; }
            set { m_Sprite = value; }
        }

        public Color color
        {
            get { return m_Color; }
            set { m_Color = value; }
        }

        internal override string DefaultShader
        {
            get { return "Sprites/Default"; }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class LineRenderer : Renderer
    {
        [SerializeField] private Vector3[] m_Positions = new Vector3[0];

        public int positionCount
        {
            get { return m_Positions.Length; }
            set
            {
                var p = m_Positions;
                Array.Resize(ref p, Math.Max(0, value));
                m_Positions = p;
            }
        }

        // Only the first positionCount entries are taken, as in Unity.
        public void SetPositions(Vector3[] positions)
        {
            Array.Copy(positions, m_Positions, Math.Min(positions.Length, m_Positions.Length));
        }
    }

    public class Mesh : Object
    {
        public Vector3[] vertices { get; set; }
        public Vector2[] uv { get; set; }
        public int[] triangles { get; set; }
    }

    public class MeshFilter : Component
    {
        [SerializeField] private Mesh m_Mesh;

        /// <summary>
        /// Unity's getter hands back this filter's own copy of the shared mesh on first read. This
        /// one returns the stored mesh itself.
        /// </summary>
        public Mesh mesh
        {
            get { return m_Mesh; }
            set { m_Mesh = value; }
        }
    }

    public class TextMesh : Component
    {
        [SerializeField] private string m_Text = "";

        public string text
        {
            get { return m_Text; }
            set { m_Text = value; }
        }
    }
}
