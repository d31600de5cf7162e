/*
 * Wraps whichever of SpriteRenderer, Image or RawImage a GameObject carries, so callers can set
 * material, color, sprite or texture and ask about atlas placement without knowing which one it
 * is. SetGameObject looks for them in that order and keeps the first one found, and the other
 * methods check them in the same order. Texture questions are passed on to TextureHelper.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.External_Assets.TSFX.core
{
	public class RendererWrapper
	{
		private Image m_Image;

		private SpriteRenderer m_SpriteRenderer;

		private RawImage m_RawImage;

		/// <summary>
		/// Becomes true once any supported component has been found; nothing sets it back to false.
		/// </summary>
		private bool m_isSupproted;

		/// <summary>
		/// A later lookup runs only while every earlier component is still null.
		/// </summary>
		public void SetGameObject(GameObject gameObject)
		{
			if (m_SpriteRenderer == null)
			{
				m_SpriteRenderer = gameObject.GetComponent<SpriteRenderer>();
				if (m_SpriteRenderer != null)
				{
					m_isSupproted = true;
				}
			}
			if (m_SpriteRenderer == null)
			{
				m_Image = gameObject.GetComponent<Image>();
				if (m_Image != null)
				{
					m_isSupproted = true;
				}
			}
			if (m_SpriteRenderer == null && m_Image == null)
			{
				m_RawImage = gameObject.GetComponent<RawImage>();
				if (m_RawImage != null)
				{
					m_isSupproted = true;
				}
			}
		}

		public bool IsSubtexture()
		{
			if (m_SpriteRenderer != null)
			{
				return TextureHelper.IsSubTexture(m_SpriteRenderer);
			}
			if (m_Image != null)
			{
				return TextureHelper.IsSubTexture(m_Image);
			}
			if (m_RawImage != null)
			{
				return TextureHelper.IsSubTexture(m_RawImage);
			}
			return false;
		}

		/// <summary>
		/// Falls back to the full texture (0,0,1,1) when no component was found.
		/// </summary>
		public Vector4 GetTextureCoords()
		{
			if (m_SpriteRenderer != null)
			{
				return TextureHelper.GetUvInAtlasVector4(m_SpriteRenderer);
			}
			if (m_Image != null)
			{
				return TextureHelper.GetUvInAtlasVector4(m_Image);
			}
			if (m_RawImage != null)
			{
				return TextureHelper.GetUvInAtlasVector4(m_RawImage);
			}
			return new Vector4(0f, 0f, 1f, 1f);
		}

		/// <summary>
		/// A RawImage has no sprite, so it yields null.
		/// </summary>
		public Sprite GetSprite()
		{
			if (m_SpriteRenderer != null)
			{
				return m_SpriteRenderer.sprite;
			}
			if (m_Image != null)
			{
				return m_Image.sprite;
			}
			return null;
		}

		public bool IsRawImage()
		{
			return m_RawImage != null;
		}

		public void SetRawImageTexture(Texture2D texture2D)
		{
			if (m_RawImage != null)
			{
				m_RawImage.texture = texture2D;
			}
		}

		public void SetColor(Color color)
		{
			if (m_SpriteRenderer != null)
			{
				m_SpriteRenderer.color = color;
			}
			else if (m_Image != null)
			{
				m_Image.color = color;
			}
			else if (m_RawImage != null)
			{
				m_RawImage.color = color;
			}
		}

		/// <summary>
		/// SpriteRenderer takes sharedMaterial, so Unity makes no per-renderer material copy.
		/// </summary>
		public void SetMaterial(Material material)
		{
			if (m_SpriteRenderer != null)
			{
				m_SpriteRenderer.sharedMaterial = material;
			}
			else if (m_Image != null)
			{
				m_Image.material = material;
			}
			else if (m_RawImage != null)
			{
				m_RawImage.material = material;
			}
		}

		public void SetSprite(Sprite sprite)
		{
			if (m_SpriteRenderer != null)
			{
				m_SpriteRenderer.sprite = sprite;
			}
			else if (m_Image != null)
			{
				m_Image.sprite = sprite;
			}
			else if (m_RawImage != null)
			{
				// A RawImage takes only the sprite's texture, not its rectangle.
				m_RawImage.texture = sprite.texture;
			}
		}

		/// <summary>
		/// UI components get null, which makes Unity UI fall back to its default material;
		/// SpriteRenderer gets the shared fast normal material.
		/// </summary>
		public void SetMaterialDefault()
		{
			if (m_SpriteRenderer != null)
			{
				m_SpriteRenderer.sharedMaterial = SharedMST.Instance.MATERIAL_DEFAULT_NORMAL;
			}
			else if (m_Image != null)
			{
				m_Image.material = null;
			}
			else if (m_RawImage != null)
			{
				m_RawImage.material = null;
			}
		}

		public bool IsRendererSupport()
		{
			return m_isSupproted;
		}
	}
}
