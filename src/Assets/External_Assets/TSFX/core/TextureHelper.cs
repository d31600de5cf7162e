/*
 * Static texture helpers: count a Transform's descendants, tell whether a sprite covers only part
 * of its texture, and turn a sprite's pixel rectangle into normalized UVs. The RawImage overloads
 * always report no sub-texture and the full rectangle.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.External_Assets.TSFX.core
{
	public class TextureHelper
	{
		/// <summary>
		/// Counts all descendants, not the parent itself; a parent with two children, one of which
		/// has three children, gives 5.
		/// </summary>
		public static int CountChildren(Transform parent)
		{
			int num = 0;
			foreach (Transform item in parent)
			{
				num++;
				num += CountChildren(item);
			}
			return num;
		}

		/// <summary>
		/// True when the sprite is packed or its rect differs from the texture size, for example a
		/// 64x64 sprite in a 256x256 texture; a null sprite or texture gives false.
		/// </summary>
		public static bool IsSubTexture(SpriteRenderer sp)
		{
			if (sp.sprite == null)
			{
				return false;
			}
			Rect rect = sp.sprite.rect;
			Texture2D texture = sp.sprite.texture;
			return texture != null && (sp.sprite.packed || rect.width != (float)texture.width || rect.height != (float)texture.height);
		}

		public static bool IsSubTexture(RawImage image)
		{
			return false;
		}

		public static bool IsSubTexture(Image image)
		{
			if (image.sprite == null)
			{
				return false;
			}
			Rect rect = image.sprite.rect;
			Texture2D texture = image.sprite.texture;
			return texture != null && (image.sprite.packed || rect.width != (float)texture.width || rect.height != (float)texture.height);
		}

		public static Vector4 GetUvInAtlasVector4(RawImage rawImage)
		{
			return new Vector4(0f, 0f, 1f, 1f);
		}

		public static Vector4 GetUvInAtlasVector4(SpriteRenderer spriteRenderer)
		{
			Rect uVInAtlas = GetUVInAtlas(spriteRenderer);
			return new Vector4(uVInAtlas.x, uVInAtlas.y, uVInAtlas.width, uVInAtlas.height);
		}

		public static Vector4 GetUvInAtlasVector4(Image image)
		{
			Rect uVInAtlas = GetUVInAtlas(image);
			return new Vector4(uVInAtlas.x, uVInAtlas.y, uVInAtlas.width, uVInAtlas.height);
		}

		/// <summary>
		/// Divides the pixel rectangle by the texture size: a rect of (64,128,32,32) in a 256x512
		/// texture gives (0.25,0.25,0.125,0.0625).
		/// </summary>
		public static Rect GetUVInAtlas(SpriteRenderer spriteRenderer)
		{
			Rect textureRect = spriteRenderer.sprite.textureRect;
			textureRect.x /= spriteRenderer.sprite.texture.width;
			textureRect.width /= spriteRenderer.sprite.texture.width;
			textureRect.y /= spriteRenderer.sprite.texture.height;
			textureRect.height /= spriteRenderer.sprite.texture.height;
			return textureRect;
		}

		public static Rect GetUVInAtlas(Image image)
		{
			Rect textureRect = image.sprite.textureRect;
			textureRect.x /= image.sprite.texture.width;
			textureRect.width /= image.sprite.texture.width;
			textureRect.y /= image.sprite.texture.height;
			textureRect.height /= image.sprite.texture.height;
			return textureRect;
		}
	}
}
