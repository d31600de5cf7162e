/*
 * Replaces an object's material with one built from the "ts/AlphaMaskRepeat" shader, passes it the
 * mask texture and a blend mode, and scrolls the mask by advancing two offsets every update.
 * OnEnable sets everything up, and OnDisable and OnDestroy put the default shared material back.
 */
using Assets.External_Assets.TSFX.core;
using UnityEngine;

public class AlphaMaskBasic : UpdateInEditor
{
    #region data

    RendererWrapper m_RendererWrapper;
    private Material m_Material;

    public Texture2D _Mask;

    public float _OffsetXSpeed;
    public float _OffsetYSpeed;

    public float _OffsetX;
    public float _OffsetY;

    public bool _BlendModeAdd;

    /// <summary>
    /// Used only as a flag that OnEnable has run, so OnDestroy leaves the renderer alone otherwise.
    /// </summary>
    Color? m_Inicialized = null;

    #endregion

    #region flow

    /// <summary>
    /// Only OnEnable calls this, so changes to _Mask or _BlendModeAdd take effect at the next
    /// enable.
    /// </summary>
    void Refresh()
    {
        m_Material.SetTexture("_MainTex2", _Mask);
        
        if (_BlendModeAdd == false)
        {
            m_Material.SetInt("MySrcMode", 5); // BlendMode.SrcAlpha; 5
            m_Material.SetInt("MyDstMode", 10); //BlendMode.OneMinusSrcAlpha; 10
        }
        else
        {
            m_Material.SetInt("MySrcMode", 5); // BlendMode.SrcAlpha; 5
            m_Material.SetInt("MyDstMode", 1); //BlendMode.One; 1
        }
    }

    protected override void OnEnable()
    {
        if (m_Material == null)
        {
            m_Material = new Material(Shader.Find("ts/AlphaMaskRepeat"));
        }

        if (m_RendererWrapper == null)
        {
            m_RendererWrapper = new RendererWrapper();
            m_RendererWrapper.SetGameObject(this.gameObject);
        }

        m_RendererWrapper.SetMaterial(m_Material);
        
        m_Material.SetTexture("_MainTex2", _Mask);
        m_Inicialized = new Color();

        base.OnEnable();
        Refresh();
    }

    void OnDestroy()
    {
        if (m_Inicialized != null)
        {
            m_RendererWrapper.SetMaterial(SharedMST.Instance.MATERIAL_DEFAULT_NORMAL);
            m_RendererWrapper = null;
        }

        if (m_Material != null)
        {
            if (Application.isPlaying) Destroy(m_Material); else DestroyImmediate(m_Material);
            m_Material = null;
        }
    }

    protected override void OnDisable()
    {
        m_RendererWrapper.SetMaterial(SharedMST.Instance.MATERIAL_DEFAULT_NORMAL);
        base.OnDisable();
    }

    #endregion
    
    /// <summary>
    /// The offsets grow without limit by speed times delta time: a speed of 0.5 at 0.02 seconds per
    /// frame adds 0.01 each update.
    /// </summary>
    protected override void Update2()
    {
        float deltaTime = GetDeltaTime();
        _OffsetX += deltaTime * _OffsetXSpeed;
        _OffsetY += deltaTime * _OffsetYSpeed;

        m_Material.SetFloat("_OffestX", _OffsetX);
        m_Material.SetFloat("_OffestY", _OffsetY);
    }
}
