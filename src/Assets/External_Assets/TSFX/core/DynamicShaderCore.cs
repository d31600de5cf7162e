/*
 * Holds a set of sprite effect settings (grey, brightness, contrast, tint color, shiny, atlas,
 * clip, mask, blend mode) and picks a material that renders them, then writes keywords and values
 * onto it. Each setter stores a value only when it changes, raises that setting's dirty flag and
 * calls Refresh. Refresh asks GetShaderType which of three paths fits: 1 takes a shared fast
 * material from SharedMST, 2 a shared colorize material, and 0 one of two materials this instance
 * builds from the dynamic shaders. When the chosen material differs from the current one, SetDirty
 * raises every flag so all keywords and values are written again onto the new material. Callers
 * read the result through GetMaterial.
 */
using UnityEngine;

namespace Assets.External_Assets.TSFX.core
{
	public class DynamicShaderCore
	{
		/// <summary>
		/// Blend mode values held in m_blendMode; Refresh and GetFastMaterial treat any value other
		/// than 0 or 1 as ADD.
		/// </summary>
		public const int NONE = 0;

		public const int NORMAL = 1;

		public const int ADD = 2;

		/// <summary>
		/// Each effect has a shader keyword (K_ prefix) switched on the material and, where it has
		/// an amount, a property name; each K_..._ENABLED field records the last keyword state this
		/// class wrote.
		/// </summary>
		public const string K_GREY = "GREY";

		private bool K_GREY_ENABLED;

		public const string GREY = "_Grey";

		public const string K_BRIGHTNESS = "BRIGHTNESS";

		public bool K_BRIGHTNESS_ENABLED;

		public const string BRIGHTNESS = "_Brightness";

		public const string K_CONTRAST = "CONTRAST";

		public bool K_CONTRAST_ENABLED;

		public const string CONTRAST = "_Contrast";

		public const string K_COLOR = "COLORE";

		public const string COLOR = "_Color";

		public bool K_COLOR_ENABLED;

		public const string K_SHINY = "SHINY";

		public bool K_SHINY_ENABLED;

		public const string K_CLIP = "CLIP";

		public const string CLIP = "_Clip";

		public bool K_CLIP_ENABLED;

		public const string K_ATLAS = "ATLAS";

		public bool K_ATLAS_ENABLED;

		public const string K_MASK = "MASK";

		public const string K_MASK_ADV = "MASK_ADV";

		public bool K_MASK_ENABLED;

		/// <summary>
		/// Integer material properties that Refresh and SharedMST.Init set as a source and
		/// destination pair chosen by blend mode.
		/// </summary>
		public const string MySrcMode = "MySrcMode";

		public const string MyDstMode = "MyDstMode";

		/// <summary>
		/// When true, forces path 0 and the vertex-shader material, whatever the other settings
		/// are.
		/// </summary>
		private bool m_dynamicShaderVertex;

		/// <summary>
		/// White is the untinted default; it matches DEFAULT_COLOR_HASH.
		/// </summary>
		private Color m_color = new Color(1f, 1f, 1f, 1f);

		/// <summary>
		/// When true, a white color still selects path 2 instead of the fast path.
		/// </summary>
		private bool m_forceColor;

		/// <summary>
		/// The m_dir fields mark settings that Refresh has yet to write to the current material.
		/// </summary>
		private bool m_dirColor;

		private bool m_dirBlendMode;

		private float m_grey;

		private bool m_dirGrey;

		private bool m_dirClip;

		private bool m_atlas;

		private bool m_dirAtlas;

		private bool m_shiny;

		private bool m_dirShiny;

		private float m_brightness;

		private bool m_dirBrightness;

		private float m_contrast;

		private bool m_dirContrast;

		private int m_blendMode = 1;

		/// <summary>
		/// A clip of 1 means no clipping; any other value enables CLIP and selects the vertex
		/// material.
		/// </summary>
		private float m_clip = 1f;

		private bool m_mask;

		private bool m_dirMask;

		/// <summary>
		/// The material handed out by GetMaterial: either shared from SharedMST or one of the two
		/// owned materials below.
		/// </summary>
		private Material m_currentMaterial;

		/// <summary>
		/// The two owned materials are created lazily by Refresh, each at most once per instance.
		/// </summary>
		private Material m_materialDynamic;

		private Material m_materialAdvancedVertex;

		private Material m_setMat;

		/// <summary>
		/// Colors are compared by hash code rather than field by field; a color whose hash matches
		/// white counts as no tint.
		/// </summary>
		public static int DEFAULT_COLOR_HASH = new Color(1f, 1f, 1f, 1f).GetHashCode();

		/// <summary>
		/// Starts on the shared fast normal material, which matches the default settings; reading
		/// Instance may run SharedMST.Init.
		/// </summary>
		public DynamicShaderCore()
		{
			m_currentMaterial = SharedMST.Instance.MATERIAL_DEFAULT_NORMAL;
		}

		/// <summary>
		/// Raises no dirty flag of its own, so Refresh acts on this only when some flag is already
		/// set.
		/// </summary>
		public void SetOnlyDynamicShaderVertex(bool dynamicShaderVertex)
		{
			m_dynamicShaderVertex = dynamicShaderVertex;
			Refresh();
		}

		public void SetBlendMode(int type)
		{
			if (m_blendMode != type)
			{
				m_blendMode = type;
				m_dirBlendMode = true;
				Refresh();
			}
		}

		/// <summary>
		/// A change in either the color's hash or forceColor counts as a change; colors with equal
		/// hashes are treated as the same.
		/// </summary>
		public void SetColor(Color color, bool forceColor)
		{
			if (m_color.GetHashCode() != color.GetHashCode() || m_forceColor != forceColor)
			{
				m_color = color;
				m_forceColor = forceColor;
				m_dirColor = true;
				Refresh();
			}
		}

		public void SetGrey(float grey)
		{
			if (m_grey != grey)
			{
				m_grey = grey;
				m_dirGrey = true;
				Refresh();
			}
		}

		public void SetBrightness(float brightness)
		{
			if (m_brightness != brightness)
			{
				m_brightness = brightness;
				m_dirBrightness = true;
				Refresh();
			}
		}

		public void SetContrast(float contrast)
		{
			if (m_contrast != contrast)
			{
				m_contrast = contrast;
				m_dirContrast = true;
				Refresh();
			}
		}

		public void SetShiny(bool shiny)
		{
			if (m_shiny != shiny)
			{
				m_shiny = shiny;
				m_dirShiny = true;
				Refresh();
			}
		}

		public void SetAtlas(bool atlas)
		{
			if (m_atlas != atlas)
			{
				m_atlas = atlas;
				m_dirAtlas = true;
				Refresh();
			}
		}

		public void SetClip(float clip)
		{
			if (m_clip != clip)
			{
				m_clip = clip;
				m_dirClip = true;
				Refresh();
			}
		}

		public void SetMask(bool mask)
		{
			if (m_mask != mask)
			{
				m_mask = mask;
				m_dirMask = true;
				Refresh();
			}
		}

		private void SetDirty()
		{
			m_dirMask = (m_dirColor = (m_dirBrightness = (m_dirBlendMode = (m_dirGrey = (m_dirContrast = (m_dirClip = (m_dirAtlas = m_dirShiny = true)))))));
		}

		/// <summary>
		/// The local flag records that the material switched during this call, so keywords already
		/// marked enabled are enabled again on the new material.
		/// </summary>
		private void Refresh()
		{
			bool flag = false;
			if (m_dirColor || m_dirBrightness || m_dirBlendMode || m_dirGrey || m_dirContrast || m_dirClip || m_dirAtlas || m_dirShiny || m_dirMask)
			{
				int shaderType = GetShaderType();
				// Path 1 only swaps in a shared material; no keyword or value is written and the
				// dirty flags are left as they are.
				if (shaderType == 1)
				{
					m_currentMaterial = GetFastMaterial();
				}
				else
				{
					if (shaderType == 2)
					{
						// For example, m_blendMode 2 falls to the last branch and selects
						// COLORIZE_ADD.
						if (m_blendMode == 1)
						{
							m_setMat = SharedMST.Instance.MATERIAL_DEFAULT_COLORIZE_NORMAL;
						}
						else if (m_blendMode == 0)
						{
							m_setMat = SharedMST.Instance.MATERIAL_DEFAULT_COLORIZE_NONE;
						}
						else
						{
							m_setMat = SharedMST.Instance.MATERIAL_DEFAULT_COLORIZE_ADD;
						}
						if (m_setMat != m_currentMaterial)
						{
							SetDirty();
							flag = true;
							m_currentMaterial = m_setMat;
						}
					}
					else
					{
						// Shiny, a clip other than 1, mask or the vertex flag each need the vertex
						// shader; for example SetClip(0.5f) makes GetShaderType return 0 and lands
						// on m_materialAdvancedVertex.
						if (m_materialDynamic == null && !m_shiny && m_clip == 1f && !m_mask && !m_dynamicShaderVertex)
						{
							m_materialDynamic = new Material(SharedMST.Instance.SHADER_DYNAMIC);
						}
						if (m_materialAdvancedVertex == null && (m_shiny || m_clip != 1f || m_mask || m_dynamicShaderVertex))
						{
							m_materialAdvancedVertex = new Material(SharedMST.Instance.SHADER_DYNAMIC_VERTEX);
						}
						if (m_shiny || m_clip != 1f || m_mask || m_dynamicShaderVertex)
						{
							if (m_currentMaterial != m_materialAdvancedVertex)
							{
								SetDirty();
								flag = true;
							}
							m_currentMaterial = m_materialAdvancedVertex;
						}
						else
						{
							if (m_currentMaterial != m_materialDynamic)
							{
								SetDirty();
								flag = true;
							}
							m_currentMaterial = m_materialDynamic;
						}
					}
					// Everything below runs for paths 2 and 0 and writes to whichever material was
					// chosen above.
					if (m_dirShiny)
					{
						K_SHINY_ENABLED = m_shiny;
						if (m_shiny)
						{
							m_currentMaterial.EnableKeyword(K_SHINY);
						}
						else
						{
							m_currentMaterial.DisableKeyword(K_SHINY);
						}
						m_dirShiny = false;
					}
					if (m_dirAtlas)
					{
						K_ATLAS_ENABLED = m_atlas;
						if (m_atlas)
						{
							m_currentMaterial.EnableKeyword(K_ATLAS);
						}
						else
						{
							m_currentMaterial.DisableKeyword(K_ATLAS);
						}
						m_dirAtlas = false;
					}
					if (m_dirMask)
					{
						K_MASK_ENABLED = m_mask;
						if (m_mask)
						{
							m_currentMaterial.EnableKeyword(K_MASK);
						}
						else
						{
							m_currentMaterial.DisableKeyword(K_MASK);
						}
						// With blend NONE, a mask change also switches MASK_ADV through
						// SetMaskAdv.
						if (m_blendMode == 0)
						{
							SetMaskAdv(shaderType);
						}
						m_dirMask = false;
					}
					// Each blend mode writes its own source and destination pair; NONE also
					// updates MASK_ADV.
					if (m_dirBlendMode)
					{
						if (m_blendMode == 1)
						{
							m_currentMaterial.SetInt(MySrcMode, 5);
							m_currentMaterial.SetInt(MyDstMode, 10);
						}
						else if (m_blendMode == 0)
						{
							m_currentMaterial.SetInt(MySrcMode, 3);
							m_currentMaterial.SetInt(MyDstMode, 0);
							SetMaskAdv(shaderType);
						}
						else
						{
							m_currentMaterial.SetInt(MySrcMode, 5);
							m_currentMaterial.SetInt(MyDstMode, 1);
						}
						m_dirBlendMode = false;
					}
					// Grey 0 means off and disables the keyword; any other value enables the
					// keyword if it was not already on or the material switched, then writes the
					// amount.
					if (m_dirGrey)
					{
						if (m_grey != 0f)
						{
							if (!K_GREY_ENABLED || flag)
							{
								K_GREY_ENABLED = true;
								m_currentMaterial.EnableKeyword(K_GREY);
							}
							m_currentMaterial.SetFloat(GREY, m_grey);
						}
						else
						{
							K_GREY_ENABLED = false;
							m_currentMaterial.DisableKeyword(K_GREY);
						}
						m_dirGrey = true;
					}
					// Brightness follows the same rule as grey, with 0 meaning off.
					if (m_dirBrightness)
					{
						if (m_brightness != 0f)
						{
							if (!K_BRIGHTNESS_ENABLED || flag)
							{
								K_BRIGHTNESS_ENABLED = true;
								m_currentMaterial.EnableKeyword(K_BRIGHTNESS);
							}
							m_currentMaterial.SetFloat(BRIGHTNESS, m_brightness);
						}
						else
						{
							K_BRIGHTNESS_ENABLED = false;
							m_currentMaterial.DisableKeyword(K_BRIGHTNESS);
						}
						m_dirBrightness = true;
					}
					// Contrast is off at 1, not 0, matching the default that GetShaderType
					// expects.
					if (m_dirContrast)
					{
						if (m_contrast != 1f)
						{
							if (!K_CONTRAST_ENABLED || flag)
							{
								K_CONTRAST_ENABLED = true;
								m_currentMaterial.EnableKeyword(K_CONTRAST);
							}
							m_currentMaterial.SetFloat(CONTRAST, m_contrast);
						}
						else
						{
							K_CONTRAST_ENABLED = false;
							m_currentMaterial.DisableKeyword(K_CONTRAST);
						}
						m_dirContrast = true;
					}
					// Clip is off at 1, matching its field default.
					if (m_dirClip)
					{
						if (m_clip != 1f)
						{
							if (!K_CLIP_ENABLED || flag)
							{
								K_CLIP_ENABLED = true;
								m_currentMaterial.EnableKeyword(K_CLIP);
							}
							m_currentMaterial.SetFloat(CLIP, m_clip);
						}
						else
						{
							K_CLIP_ENABLED = false;
							m_currentMaterial.DisableKeyword(K_CLIP);
						}
						m_dirClip = true;
					}
					// Color is not written on path 2.
					if (m_dirColor && shaderType != 2)
					{
						if (m_color.GetHashCode() != DEFAULT_COLOR_HASH)
						{
							if (!K_COLOR_ENABLED || flag)
							{
								K_COLOR_ENABLED = true;
								m_currentMaterial.EnableKeyword(K_COLOR);
							}
							m_currentMaterial.SetColor(COLOR, m_color);
						}
						else
						{
							K_COLOR_ENABLED = false;
							m_currentMaterial.DisableKeyword(K_COLOR);
						}
						m_dirColor = true;
					}
				}
			}
		}

		/// <summary>
		/// Returns 1 when every effect is at its default and the color is white without force, 2
		/// when only the color is tinted or forced, and 0 otherwise; mask, atlas and blend mode do
		/// not affect it. For example grey 0.3 gives 0, and a red color with all else default gives
		/// 2.
		/// </summary>
		private int GetShaderType()
		{
			if (!m_dynamicShaderVertex && m_grey == 0f && m_brightness == 0f && !m_shiny && m_contrast == 1f && m_clip == 1f)
			{
				if (m_color.GetHashCode() == DEFAULT_COLOR_HASH && !m_forceColor)
				{
					return 1;
				}
				return 2;
			}
			return 0;
		}

		/// <summary>
		/// Mask selects a BASIC_MASK variant, otherwise a DEFAULT variant, each picked by blend
		/// mode.
		/// </summary>
		private Material GetFastMaterial()
		{
			if (m_mask)
			{
				if (m_blendMode == 1)
				{
					return SharedMST.Instance.MATERIAL_BASIC_MASK_NORMAL;
				}
				if (m_blendMode == 0)
				{
					return SharedMST.Instance.MATERIAL_BASIC_MASK_NONE;
				}
				return SharedMST.Instance.MATERIAL_BASIC_MASK_ADD;
			}
			if (m_blendMode == 1)
			{
				return SharedMST.Instance.MATERIAL_DEFAULT_NORMAL;
			}
			if (m_blendMode == 0)
			{
				return SharedMST.Instance.MATERIAL_DEFAULT_NONE;
			}
			return SharedMST.Instance.MATERIAL_DEFAULT_ADD;
		}

		/// <summary>
		/// The coordinates are not stored, so after the current material changes they must be set
		/// again.
		/// </summary>
		public void SetAtlasCoords(Vector4 coords)
		{
			if (m_atlas)
			{
				m_currentMaterial.SetVector("_TexcoordAtlas", coords);
			}
		}

		/// <summary>
		/// MASK_ADV is enabled only when mask is on and the path is 2 or 0; otherwise it is
		/// disabled.
		/// </summary>
		private void SetMaskAdv(int shaderType)
		{
			if (m_mask && (shaderType == 2 || shaderType == 0))
			{
				m_currentMaterial.EnableKeyword(K_MASK_ADV);
			}
			else
			{
				m_currentMaterial.DisableKeyword(K_MASK_ADV);
			}
		}

		public Material GetMaterial()
		{
			return m_currentMaterial;
		}
	}
}
