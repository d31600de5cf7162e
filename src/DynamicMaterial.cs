/*
 * Holds shader settings for one GameObject and writes them into a DynamicShaderCore, whose
 * material then goes to the object's renderer through a RendererWrapper. OnEnable runs Init, which
 * creates both helpers if they are missing, then Refresh, which writes every setting at once. Each
 * public setter stores one value, sends only that setting and reassigns the material. OnDisable,
 * and OnDestroy once Init has run, restore the wrapper's default material.
 */
using Assets.External_Assets.TSFX.core;
using UnityEngine;

[ExecuteInEditMode]
public class DynamicMaterial : MonoBehaviour
{
    // BlendMode: 0- None 1- Normal 2- Add
    [Header("Blend Mode (0-None,1-Normal,2-Add)")]
    [Range(0,2)]
    public int _BlendMode = 1;

    public Color _Color = new Color(1,1,1,1);

    [Range(0,1)]
    public float _Grey;

    [Range(1,10)]
    public float _Contrast = 1;

    [Range(-1, 1)]
    public float _Brightness;

    [Range(0,1)]
    public float _Clip = 1;

    public bool _Shiny;

    /// <summary>
    /// Recomputed by every Refresh from the wrapper; atlas coordinates are sent to the shader only
    /// when it is true.
    /// </summary>
    private bool m_Atlas;

    public bool _MaskGuiMode;

    public bool _RefreshPropertyInUpdate;

    public bool _ForceColor;

    protected DynamicShaderCore m_dynamicShader;

    protected RendererWrapper m_RendererWrapper;

    /// <summary>
    /// Serves only as a flag: Init gives it a value, and OnDestroy checks it before using the
    /// wrapper and then clears it.
    /// </summary>
    private Color? m_Inicialized;




    /// <summary>
    /// The material goes to the renderer only after all settings are written; the wrapper then also
    /// gets _Color.
    /// </summary>
    private void Refresh() 
    {

        m_Atlas = m_RendererWrapper.IsSubtexture();

        m_dynamicShader.SetAtlas(m_Atlas);

        if (m_Atlas) 
        {
            m_dynamicShader.SetAtlasCoords(m_RendererWrapper.GetTextureCoords());
        }

        m_dynamicShader.SetBlendMode(_BlendMode);
        m_dynamicShader.SetGrey(_Grey);
        m_dynamicShader.SetColor(_Color, _ForceColor);
        m_dynamicShader.SetBrightness(_Brightness);
        m_dynamicShader.SetContrast(_Contrast);
        m_dynamicShader.SetShiny(_Shiny);
        m_dynamicShader.SetClip(_Clip);
        m_dynamicShader.SetMask(_MaskGuiMode);

        m_RendererWrapper.SetMaterial(m_dynamicShader.GetMaterial());
        m_RendererWrapper.SetColor(_Color);

    }

    /// <summary>
    /// Each setter needs Init to have run, as OnEnable does, because it uses m_dynamicShader and
    /// m_RendererWrapper without a null check. Reassigning the material afterwards passes the
    /// change to the renderer.
    /// </summary>
    public void SetBlendMode(int type) 
    {
        _BlendMode = type;

        m_dynamicShader.SetBlendMode(_BlendMode);
        m_RendererWrapper.SetMaterial(m_dynamicShader.GetMaterial());   
    }

    public void SetGrey(float grey)
    {
        _Grey = grey;

        m_dynamicShader.SetGrey(_Grey);
        m_RendererWrapper.SetMaterial(m_dynamicShader.GetMaterial());
    }

    public void SetColor(Color color) 
    {
        _Color = color;

        m_dynamicShader.SetColor(_Color, _ForceColor);
        m_RendererWrapper.SetMaterial(m_dynamicShader.GetMaterial());
        m_RendererWrapper.SetColor(_Color);
    }

    public void SetAlpha(float alpha) 
    {
        _Color = new Color(_Color.r, _Color.g, _Color.b, alpha);
        m_dynamicShader.SetColor(_Color, _ForceColor);
        m_RendererWrapper.SetMaterial(m_dynamicShader.GetMaterial());
        m_RendererWrapper.SetColor(_Color);
    }

    /// <summary>
    /// With setVariable false only the shader changes, and _Brightness keeps its base value.
    /// DynamicMaterialAnimator passes base plus offset this way: base 0.2 with offset 0.5 shows 0.7
    /// while _Brightness stays 0.2.
    /// </summary>
    public void SetBrightness(float brightnesss, bool setVariable = true) 
    {
        if (setVariable) 
        {
            _Brightness = brightnesss;
        }
         
        m_dynamicShader.SetBrightness(brightnesss);
        m_RendererWrapper.SetMaterial(m_dynamicShader.GetMaterial());

    }

    public void SetContrast(float contrast) 
    {
        _Contrast = contrast;
        m_dynamicShader.SetContrast(contrast);
        m_RendererWrapper.SetMaterial(m_dynamicShader.GetMaterial());
    }

    public void SetClip(float clip) 
    {
        _Clip = clip;
        m_dynamicShader.SetClip(clip);
        m_RendererWrapper.SetMaterial(m_dynamicShader.GetMaterial());
    }

    public void SetMaskGui(bool mask)
    {
        _MaskGuiMode = mask;

        m_dynamicShader.SetMask(mask);
        m_RendererWrapper.SetMaterial(m_dynamicShader.GetMaterial());
    }

    public void SetShiny(bool shiny)
    {
        _Shiny = shiny;
        m_dynamicShader.SetShiny(shiny);
        m_RendererWrapper.SetMaterial(m_dynamicShader.GetMaterial());
    }

    public Material GetMaterial() 
    {
        return m_dynamicShader.GetMaterial();
    }

    void OnEnable()
    {
        Init();
        Refresh();
    }

    /// <summary>
    /// Each helper is created only when null, so repeated calls from OnEnable and from
    /// DynamicMaterialAnimator keep the existing ones. The wrapper is bound to this GameObject
    /// once, when it is created.
    /// </summary>
    public void Init() 
    {

        if (m_Inicialized == null)
        {
            m_Inicialized = new Color();
        }

        if (m_dynamicShader == null)
        {
            m_dynamicShader = new DynamicShaderCore();
        }


        if (m_RendererWrapper == null)
        {
            m_RendererWrapper = new RendererWrapper();
            m_RendererWrapper.SetGameObject(gameObject);
        }
    }

    protected void OnDisable()
    {
        m_RendererWrapper.SetMaterialDefault();
    }

    void OnDestroy()
    {
        if (m_Inicialized != null)
        {
            m_RendererWrapper.SetMaterialDefault();

            m_RendererWrapper = null;
            m_dynamicShader = null;
        }

        m_Inicialized = null;
    }

    /// <summary>
    /// Re-sends every setting each frame, so field changes made without the setters also reach the
    /// shader.
    /// </summary>
    private void Update()
    {
        if (_RefreshPropertyInUpdate)
        {
            Refresh();
        }
    }
}
