// Stand-in for the Unity engine (materials and shaders): a material keeps its colours, vectors and textures by name; nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Shader : Object
    {
        private static readonly Dictionary<string, Shader> s_Shaders = new Dictionary<string, Shader>();

        // There are no shader assets to look in, so every name finds a shader of that name.
        public static Shader Find(string name)
        {
            Shader shader;
            // Unity returns null for a name that has no shader. Here an unknown name makes a new
            // shader and caches it, so a second Find gives the same object.
            if (!s_Shaders.TryGetValue(name, out shader) || shader == null)
            {
                shader = new Shader { name = name };
                s_Shaders[name] = shader;
            }
            return shader;
        }
    }

    public class Material : Object
    {
        private Shader m_Shader;
        private readonly Dictionary<string, Vector4> m_Vectors = new Dictionary<string, Vector4>();
        private readonly Dictionary<string, Texture> m_Textures = new Dictionary<string, Texture>();

        public Material(Shader shader)
        {
            if (shader == null)
            {
                throw new ArgumentNullException(nameof(shader));
            }
            m_Shader = shader;
        }

        public Material(Material source)
        {
            if (source == null)
            {
                throw new ArgumentNullException(nameof(source));
            }
            m_Shader = source.m_Shader;
            name = source.name;
            m_Vectors = new Dictionary<string, Vector4>(source.m_Vectors);
            m_Textures = new Dictionary<string, Texture>(source.m_Textures);
        }

        public Shader shader
        {
            get { return m_Shader; }
            set { m_Shader = value; }
        }

        public Color color
        {
            get { return GetColor("_Color"); }
            set { SetColor("_Color", value); }
        }

        public Texture mainTexture
        {
            get { return GetTexture("_MainTex"); }
            set { SetTexture("_MainTex", value); }
        }

        /// <summary>
        /// The value is dropped here. Unity keeps it on the material, where GetFloat reads it back.
        /// </summary>
        public void SetFloat(string name, float value)
        {
        }

        /// <summary>
        /// The value is dropped here. Unity keeps it on the material, where GetInt reads it back.
        /// </summary>
        public void SetInt(string name, int value)
        {
        }

        // Colours and vectors share one slot per name, as in Unity.
        public void SetColor(string name, Color value)
        {
            m_Vectors[name] = new Vector4(value.r, value.g, value.b, value.a);
        }

        public Color GetColor(string name)
        {
            var v = GetVector(name);
            return new Color(v.x, v.y, v.z, v.w);
        }

        public void SetVector(string name, Vector4 value)
        {
            m_Vectors[name] = value;
        }

        public Vector4 GetVector(string name)
        {
            Vector4 v;
            return m_Vectors.TryGetValue(name, out v) ? v : new Vector4(0f, 0f, 0f, 0f);
        }

        public void SetTexture(string name, Texture value)
        {
            m_Textures[name] = value;
        }

        public Texture GetTexture(string name)
        {
            Texture t;
            return m_Textures.TryGetValue(name, out t) ? t : null;
        }

        /// <summary>
        /// Offset and scale are dropped here. Unity stores them per texture property.
        /// </summary>
        public void SetTextureOffset(string name, Vector2 value)
        {
        }

        public void SetTextureScale(string name, Vector2 value)
        {
        }

        /// <summary>
        /// Keywords are not recorded here. Unity tracks them on the material, and IsKeywordEnabled
        /// reads them.
        /// </summary>
        public void EnableKeyword(string keyword)
        {
        }

        public void DisableKeyword(string keyword)
        {
        }
    }
}
