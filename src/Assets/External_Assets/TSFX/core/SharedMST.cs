/*
 * Lazily created single holder of the shaders, materials and gradient textures that effect
 * instances share. Init finds shaders by name, builds the materials, writes blend pairs onto the
 * mask and colorize variants and loads five gradient textures from Resources. Instance creates the
 * object on first use and reruns Init whenever any of seven default materials is null, such as
 * after a destroyed material compares equal to null under Unity's object equality.
 */
using UnityEngine;
using UnityEngine.Rendering;

namespace Assets.External_Assets.TSFX.core
{
	public class SharedMST
	{
		public Texture2D SHINY_GRADIENT;

		public Texture2D SHINY_GRADIENT_1;

		public Texture2D SHINY_GRADIENT_2;

		public Texture2D SHINY_GRADIENT_3;

		public Texture2D SHINY_GRADIENT_4;

		public Shader SHADER_DYNAMIC;

		public Shader SHADER_DYNAMIC_VERTEX;

		public Material MATERIAL_DEFAULT_COLORIZE_ADD;

		public Material MATERIAL_DEFAULT_COLORIZE_NONE;

		public Material MATERIAL_DEFAULT_COLORIZE_NORMAL;

		public Material MATERIAL_DEFAULT_NONE;

		public Material MATERIAL_DEFAULT_NORMAL;

		public Material MATERIAL_DEFAULT_ADD;

		public Material MATERIAL_BASIC_MASK_NORMAL;

		public Material MATERIAL_BASIC_MASK_NONE;

		public Material MATERIAL_BASIC_MASK_ADD;

		public Material MATERIAL_BASIC_TINT;

		public Material MATERIAL_DEFAULT_SPRITE;

		private static SharedMST m_instance;

		/// <summary>
		/// Each call builds new Material objects and replaces every earlier reference.
		/// </summary>
		public void Init()
		{
			SHADER_DYNAMIC = Shader.Find("ts/dynamic/DynamicShader");
			SHADER_DYNAMIC_VERTEX = Shader.Find("ts/dynamic/DynamicShaderVertex");
			MATERIAL_BASIC_TINT = new Material(Shader.Find("ts/fast/Tint"));
			MATERIAL_DEFAULT_SPRITE = new Material(Shader.Find("Sprites/Default"));
			MATERIAL_DEFAULT_NONE = new Material(Shader.Find("ts/fast/SpriteNone"));
			MATERIAL_DEFAULT_NORMAL = new Material(Shader.Find("ts/fast/SpriteAlpha"));
			MATERIAL_DEFAULT_ADD = new Material(Shader.Find("ts/fast/SpriteAdd"));
			MATERIAL_DEFAULT_COLORIZE_ADD = new Material(Shader.Find("ts/dynamic/ColorizeAdd"));
			MATERIAL_DEFAULT_COLORIZE_NONE = new Material(Shader.Find("ts/dynamic/ColorizeAdd"));
			MATERIAL_DEFAULT_COLORIZE_NORMAL = new Material(Shader.Find("ts/dynamic/ColorizeAdd"));
			MATERIAL_BASIC_MASK_NORMAL = new Material(Shader.Find("ts/dynamic/BasicMask"));
			MATERIAL_BASIC_MASK_NONE = new Material(Shader.Find("ts/dynamic/BasicMask"));
			MATERIAL_BASIC_MASK_ADD = new Material(Shader.Find("ts/dynamic/BasicMask"));
			// These pairs match the values DynamicShaderCore writes: NORMAL (5,10), NONE (3,0),
			// ADD (5,1).
			MATERIAL_BASIC_MASK_NORMAL.SetInt("MySrcMode", 5);
			MATERIAL_BASIC_MASK_NORMAL.SetInt("MyDstMode", 10);
			MATERIAL_BASIC_MASK_NONE.SetInt("MySrcMode", 3);
			MATERIAL_BASIC_MASK_NONE.SetInt("MyDstMode", 0);
			// The NONE mask variant also gets MASK_ADV, as SetMaskAdv does for blend NONE on the
			// dynamic paths.
			MATERIAL_BASIC_MASK_NONE.EnableKeyword("MASK_ADV");
			MATERIAL_BASIC_MASK_ADD.SetInt("MySrcMode", 5);
			MATERIAL_BASIC_MASK_ADD.SetInt("MyDstMode", 1);
			MATERIAL_DEFAULT_COLORIZE_NORMAL.SetInt("MySrcMode", 5);
			MATERIAL_DEFAULT_COLORIZE_NORMAL.SetInt("MyDstMode", 10);
			MATERIAL_DEFAULT_COLORIZE_NONE.SetInt("MySrcMode", 3);
			MATERIAL_DEFAULT_COLORIZE_NONE.SetInt("MyDstMode", 0);
			MATERIAL_DEFAULT_COLORIZE_ADD.SetInt("MySrcMode", 5);
			MATERIAL_DEFAULT_COLORIZE_ADD.SetInt("MyDstMode", 1);
			// Gradients are set to Repeat so texture coordinates outside 0..1 wrap around.
			SHINY_GRADIENT = (Resources.Load("TSGradient") as Texture2D);
			SHINY_GRADIENT.wrapMode = TextureWrapMode.Repeat;
			SHINY_GRADIENT_1 = (Resources.Load("TSGradient1") as Texture2D);
			SHINY_GRADIENT_1.wrapMode = TextureWrapMode.Repeat;
			SHINY_GRADIENT_2 = (Resources.Load("TSGradient2") as Texture2D);
			SHINY_GRADIENT_2.wrapMode = TextureWrapMode.Repeat;
			SHINY_GRADIENT_3 = (Resources.Load("TSGradient3") as Texture2D);
			SHINY_GRADIENT_3.wrapMode = TextureWrapMode.Repeat;
			SHINY_GRADIENT_4 = (Resources.Load("TSGradient4") as Texture2D);
			SHINY_GRADIENT_4.wrapMode = TextureWrapMode.Repeat;
		}

		public static SharedMST Instance
		{
			get
			{
				if (m_instance == null)
				{
					m_instance = new SharedMST();
				}
				// Only these seven materials are checked; the mask materials, shaders and
				// gradients are not.
				if (m_instance.MATERIAL_DEFAULT_SPRITE == null || m_instance.MATERIAL_DEFAULT_NONE == null || m_instance.MATERIAL_DEFAULT_NORMAL == null || m_instance.MATERIAL_DEFAULT_ADD == null || m_instance.MATERIAL_DEFAULT_COLORIZE_ADD == null || m_instance.MATERIAL_DEFAULT_COLORIZE_NONE == null || m_instance.MATERIAL_DEFAULT_COLORIZE_NORMAL == null)
				{
					m_instance.Init();
				}
				return m_instance;
			}
		}
	}
}
