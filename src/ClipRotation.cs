/*
 * Gives the object's renderer its own material from the ts/anim/ClipRotation shader and advances a
 * rotation value on it in Update2. OnEnable builds the material and RendererWrapper once, assigns
 * the material and writes _ClipY. OnDisable restores the shared default material, and OnDestroy
 * also destroys the owned material.
 */
using UnityEngine;

public class ClipRotation : UpdateInEditor
{
	private Assets.External_Assets.TSFX.core.RendererWrapper m_RendererWrapper;

	private Material m_Material;

	public float _RotationSpeed;

	public float _ClipY;

	public float _Rotation;

	/// <summary>
	/// Used only as a flag: it holds a value once OnEnable has run, and OnDestroy restores the
	/// renderer only then.
	/// </summary>
	private Color? m_Inicialized;

	/// <summary>
	/// Runs only at the end of OnEnable, so a new _ClipY takes effect on the next enable.
	/// </summary>
	private void Refresh()
	{
		m_Material.SetFloat("_ClipY", _ClipY);
	}

	protected override void OnEnable()
	{
		if (m_Material == null)
		{
			m_Material = new Material(Shader.Find("ts/anim/ClipRotation"));
		}
		if (m_RendererWrapper == null)
		{
			m_RendererWrapper = new Assets.External_Assets.TSFX.core.RendererWrapper();
			m_RendererWrapper.SetGameObject(base.gameObject);
		}
		m_RendererWrapper.SetMaterial(m_Material);
		m_Inicialized = default(Color);
		base.OnEnable();
		Refresh();
	}

	private void OnDestroy()
	{
		if (m_Inicialized.HasValue)
		{
			m_RendererWrapper.SetMaterial(Assets.External_Assets.TSFX.core.SharedMST.Instance.MATERIAL_DEFAULT_NORMAL);
			m_RendererWrapper = null;
		}
		if (m_Material != null)
		{
			// Outside play mode the material is destroyed at once with DestroyImmediate.
			if (Application.isPlaying)
			{
				Object.Destroy(m_Material);
			}
			else
			{
				Object.DestroyImmediate(m_Material);
			}
			m_Material = null;
		}
	}

	protected override void OnDisable()
	{
		m_RendererWrapper.SetMaterial(Assets.External_Assets.TSFX.core.SharedMST.Instance.MATERIAL_DEFAULT_NORMAL);
		base.OnDisable();
	}

	/// <summary>
	/// Rotation grows by deltaTime times speed without wrapping; speed 90 with a delta of 0.5 adds
	/// 45.
	/// </summary>
	protected override void Update2()
	{
		float deltaTime = GetDeltaTime();
		_Rotation += deltaTime * _RotationSpeed;
		m_Material.SetFloat("_Rotation", _Rotation);
	}
}
