/*
 * Applies one set of shader settings to a GameObject's own SpriteRenderer, Image or RawImage, and
 * to every such component and every Text below it, inactive ones included. Refresh sets up a main
 * DynamicShaderCore for the root, then RefreshChilds walks the children. Entries in _IngonreList
 * get a default material, children whose color matches _Color share the main material, and each
 * other child gets its own DynamicShaderCore with its color multiplied in, cached per component in
 * a dictionary. All Texts share one material built from a named shader. The public setters store a
 * value and rerun Refresh, and disabling or destroying runs SetDefault, which puts default
 * materials back.
 */
using Assets.External_Assets.TSFX.core;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
public class DynamicMaterialMulti : MonoBehaviour {

    // BlendMode: 0- None 1- Normal 2- Add
    [Header("Blend Mode (0-None,1-Normal,2-Add)")]
    [Range(0, 2)]
    public int _BlendMode = 1;

    public Color _Color = new Color(1, 1, 1, 1);

    [Range(1, 10)]
    public float _Contrast = 1;

    [Range(-1, 1)]
    public float _Brightness;

    public bool _MaskGuiMode;

    /// <summary>
    /// MASK keyword state last applied to the text material; the keyword is toggled only when
    /// _MaskGuiMode differs from it.
    /// </summary>
    private bool m_currentMaskGuiMode;

    private DynamicShaderCore m_mainMaterial;

    private SpriteRenderer m_spriteRenderer;

    private Image m_image;

    private RawImage m_rawImage;

    /// <summary>
    /// When true, _IngonreList is disregarded and listed objects are treated like any other child.
    /// </summary>
    private bool m_ignoreIgnoreList;

    public GameObject[] _IngonreList;

    private Material m_TextMaterial;

    [Range(0,1)]
    public float _Grey;
    /// <summary>
    /// Grey value and GREY keyword state last applied to the text material, so the keyword and the
    /// float are set only on change.
    /// </summary>
    private float m_GreyTextValue;
    private bool m_GreyText;


    /// <summary>
    /// Holds one entry per child that has a color of its own. Entries are kept across SetDefault,
    /// so a child keeps its shader and recorded color after re-enabling.
    /// </summary>
    private Dictionary<Image, ColorMaterialPair> dictImage = new Dictionary<Image, ColorMaterialPair>();
    private Dictionary<RawImage, ColorMaterialPair> dictRawImage = new Dictionary<RawImage, ColorMaterialPair>();
    private Dictionary<SpriteRenderer, ColorMaterialPair> dictSprite = new Dictionary<SpriteRenderer, ColorMaterialPair>();

    /// <summary>
    /// Lookup order: a SpriteRenderer wins, an Image is fetched only when there is no
    /// SpriteRenderer, and a RawImage only when there is neither. The first one found gets the main
    /// material and _Color.
    /// </summary>
    public void Refresh()
    {
        if (m_mainMaterial == null) 
        {
            m_mainMaterial = new DynamicShaderCore();
        }

        if (m_spriteRenderer == null) 
        {
            m_spriteRenderer = GetComponent<SpriteRenderer>();
        }

        if (m_spriteRenderer == null) 
        {
            m_image = GetComponent<Image>();
        }

        if (m_spriteRenderer == null && m_image == null)
        {
            m_rawImage = GetComponent<RawImage>();
        }

        m_mainMaterial.SetBlendMode(_BlendMode); 
        m_mainMaterial.SetGrey(_Grey);
        m_mainMaterial.SetColor(_Color, false);
        m_mainMaterial.SetBrightness(_Brightness);
        m_mainMaterial.SetContrast(_Contrast);
        m_mainMaterial.SetMask(_MaskGuiMode);

        if (m_spriteRenderer != null)
        {
            m_spriteRenderer.sharedMaterial = m_mainMaterial.GetMaterial();
            m_spriteRenderer.color = _Color;
        }
        else if (m_image)
        {
            m_image.material = m_mainMaterial.GetMaterial();
            m_image.color = _Color;
        }
        else if (m_rawImage)
        {
            m_rawImage.material  = m_mainMaterial.GetMaterial();
            m_rawImage.color = _Color;
        }
        
        // Children are refreshed after the root, and GetComponentsInChildren also returns the
        // root's own component. Since the root's color was just set to _Color, the root takes the
        // main-material path there.
        RefreshChilds();
    }

    private void RefreshChilds() 
    {
        RefreshImages();
        RefreshRawImages();
        RefreshSpriteRenderers();

        RefreshText();
    }

    private void RefreshText() 
    {
        Text[] childTexts = GetComponentsInChildren<Text>(true);
        if (childTexts.Length > 0 && m_TextMaterial == null)
        {
            // The text material is created only when at least one Text exists; with none it stays
            // null and the keyword and color steps below are skipped.
            m_TextMaterial = new Material(Shader.Find("ts/dynamic/TextColor"));
        }

        if (m_TextMaterial != null && m_currentMaskGuiMode != _MaskGuiMode)
        {
            if (_MaskGuiMode)
            {
                m_TextMaterial.EnableKeyword("MASK");
            }
            else
            {
                m_TextMaterial.DisableKeyword("MASK");
            }

            m_currentMaskGuiMode = _MaskGuiMode;
        }

        // Grey
        if (m_TextMaterial != null && m_GreyTextValue != _Grey)
        {
            bool isDifferent = !(_Grey == m_GreyTextValue);
            if (isDifferent)
            {
                // GREY is switched on the first time _Grey leaves 0 and off when it returns to 0.
                // For example, going from 0 to 0.5 enables it and sets the float to 0.5, and going
                // from 0.5 back to 0 disables it.
                if (_Grey != 0 && !m_GreyText)
                {
                    m_TextMaterial.EnableKeyword("GREY");
                    m_GreyText = true;
                }
                else if (_Grey == 0 && m_GreyText)
                {
                    m_TextMaterial.DisableKeyword("GREY");
                    m_GreyText = false;
                }

                m_TextMaterial.SetFloat("_Grey", _Grey);
            }

            m_GreyTextValue = _Grey;
        }

        if (m_TextMaterial != null)
        {
            // Brightness is added to each color channel and alpha is left as is: _Color (1,1,1,1)
            // with _Brightness -0.2 gives (0.8,0.8,0.8,1).
            Color color = new Color(_Brightness + _Color.r, _Brightness + _Color.g, _Brightness + _Color.b, _Color.a);
            m_TextMaterial.SetColor("_Color", color);
        }

        foreach (var text in childTexts)
        {
            // Listed objects get their default material back unless m_ignoreIgnoreList is set; the
            // same test is used for every child type.
            if (!m_ignoreIgnoreList && _IngonreList != null && _IngonreList.Contains(text.gameObject))
            {
                text.material = text.defaultMaterial;
                continue;
            }

            text.material = m_TextMaterial;
        }
    }

    private void RefreshSpriteRenderers()
    {
        SpriteRenderer[] childSpriteRenders = GetComponentsInChildren<SpriteRenderer>(true);

        foreach (var sprite in childSpriteRenders)
        {
            if (!m_ignoreIgnoreList && _IngonreList != null && _IngonreList.Contains(sprite.gameObject))
            {
                // Ignored sprites fall back to the shared default sprite material rather than a
                // per-component default.
                sprite.sharedMaterial = SharedMST.Instance.MATERIAL_DEFAULT_SPRITE;
                continue;
            }

            // General,  is a material sharable for all objects with same settings
            ColorMaterialPair pair = null;

            // A pair is created only for a child seen for the first time whose color differs from
            // _Color, so a matching new child gets no entry. A known child keeps its entry and
            // refreshes its recorded color. Colors are compared through GetHashCode.
            if (!dictSprite.ContainsKey(sprite))
            {
                if (_Color.GetHashCode() != sprite.color.GetHashCode())
                {
                    pair = new ColorMaterialPair();
                    pair._Color = sprite.color;
                    pair._DynamicShader = new DynamicShaderCore();
                    pair._DynamicShader.SetOnlyDynamicShaderVertex(true);
                    dictSprite[sprite] = pair;
                }
            }
            else
            {
                pair = dictSprite[sprite];
                pair._Color = sprite.color;
            }
            

            // Matching children take the shared main material and have their color set to _Color.
            // Children with a pair keep their own color, which is folded into their material
            // instead.
            if (pair == null || _Color.GetHashCode() == sprite.color.GetHashCode())
            {
                sprite.material = m_mainMaterial.GetMaterial(); 
                sprite.color = _Color;
            }
            else
            {
                if (sprite.color.GetHashCode() != pair._Color.GetHashCode())
                {
                    pair._Color = sprite.color;
                }

                pair._DynamicShader.SetBlendMode(_BlendMode);
                pair._DynamicShader.SetGrey(_Grey);
                pair._DynamicShader.SetBrightness(_Brightness);
                pair._DynamicShader.SetContrast(_Contrast);
                pair._DynamicShader.SetMask(_MaskGuiMode);

                // Component-wise product: a child color (1,0,0,1) under _Color (1,1,1,0.5) gives
                // (1,0,0,0.5).
                Color finalColor = pair._Color * _Color;
                
                pair._DynamicShader.SetColor(finalColor, false);
                sprite.material = pair._DynamicShader.GetMaterial();
            }
        }
    }

    /// <summary>
    /// Same steps as RefreshSpriteRenderers, except that ignored RawImages revert to their
    /// defaultMaterial.
    /// </summary>
    private void RefreshRawImages()
    {
        RawImage[] childImages = GetComponentsInChildren<RawImage>(true);

        foreach (var image in childImages)
        {
            if (!m_ignoreIgnoreList && _IngonreList != null && _IngonreList.Contains(image.gameObject))
            {
                image.material = image.defaultMaterial;
                continue;
            }

            // General,  is a material sharable for all objects with same settings
            ColorMaterialPair pair = null;

            if (!dictRawImage.ContainsKey(image))
            {
                if (_Color.GetHashCode() !=  image.color.GetHashCode())
                {
                    pair = new ColorMaterialPair();
                    pair._Color = image.color;
                    pair._DynamicShader = new DynamicShaderCore();
                    pair._DynamicShader.SetOnlyDynamicShaderVertex(true);
                    dictRawImage[image] = pair;
                }
            }
            else
            {
                pair = dictRawImage[image];
                pair._Color = image.color;
            }
            

            if (pair == null || _Color.GetHashCode() == image.color.GetHashCode())
            {
                image.material = m_mainMaterial.GetMaterial(); 
                image.color = _Color;
            }
            else
            {
                if (image.color.GetHashCode() !=  pair._Color.GetHashCode())
                {
                    pair._Color = image.color;
                }

                pair._DynamicShader.SetBlendMode(_BlendMode);
                pair._DynamicShader.SetGrey(_Grey);
                pair._DynamicShader.SetBrightness(_Brightness);
                pair._DynamicShader.SetContrast(_Contrast);
                pair._DynamicShader.SetMask(_MaskGuiMode);

                Color finalColor = pair._Color * _Color;
                
                pair._DynamicShader.SetColor(finalColor, false);
                image.material = pair._DynamicShader.GetMaterial();
            }
        }
    }

    /// <summary>
    /// Same steps again for Image components, with ignored ones reverting to their defaultMaterial.
    /// </summary>
    private void RefreshImages()
    {
        Image[] childImages = GetComponentsInChildren<Image>(true);

        foreach (var image in childImages)
        {
            if (!m_ignoreIgnoreList && _IngonreList != null && _IngonreList.Contains(image.gameObject))
            {
                image.material = image.defaultMaterial;
                continue;
            }

            // General,  is a material sharable for all objects with same settings
            ColorMaterialPair pair = null;

            if (!dictImage.ContainsKey(image))
            {
                if (_Color.GetHashCode() !=  image.color.GetHashCode())
                {
                    pair = new ColorMaterialPair();
                    pair._Color = image.color;
                    pair._DynamicShader = new DynamicShaderCore();
                    pair._DynamicShader.SetOnlyDynamicShaderVertex(true);
                    dictImage[image] = pair;
                }
            }
            else
            {
                pair = dictImage[image];
                pair._Color = image.color;
            }
            

            if (pair == null || _Color.GetHashCode() == image.color.GetHashCode())
            {
                image.material = m_mainMaterial.GetMaterial(); 
                image.color = _Color;
            }
            else
            {
                if (image.color.GetHashCode() !=  pair._Color.GetHashCode())
                {
                    pair._Color = image.color;
                }

                pair._DynamicShader.SetBlendMode(_BlendMode);
                pair._DynamicShader.SetGrey(_Grey);
                pair._DynamicShader.SetBrightness(_Brightness);
                pair._DynamicShader.SetContrast(_Contrast);
                pair._DynamicShader.SetMask(_MaskGuiMode);

                Color finalColor = pair._Color * _Color;
                
                pair._DynamicShader.SetColor(finalColor, false);
                image.material = pair._DynamicShader.GetMaterial();
            }
        }
    }

    /// <summary>
    /// Each setter stores its value but refreshes only after the first Refresh has created
    /// m_mainMaterial; before OnEnable, the value is simply picked up later.
    /// </summary>
    public void SetBlendMode(int type)
    {
        _BlendMode = type;

        if (m_mainMaterial != null) 
        {
            Refresh();
        }
    }

    public void SetGrey(float grey)
    {
        _Grey = grey;

        if (m_mainMaterial != null)
        {
            Refresh();
        }
    }


    public void SetColor(Color color)
    {
        _Color = color;

        if (m_mainMaterial != null)
        {
            Refresh();
        }
    }

    public void SetAlpha(float alpha)
    {
        _Color = new Color(_Color.r, _Color.g, _Color.b, alpha);

        if (m_mainMaterial != null)
        {
            Refresh();
        }
    }

    public void SetBrightness(float brightnesss)
    {
        _Brightness = brightnesss;

        if (m_mainMaterial != null)
        {
            Refresh();
        }

    }

    public void SetContrast(float contrast)
    {
        _Contrast = contrast;

        if (m_mainMaterial != null)
        {
            Refresh();
        }
    }

    public void SetMaskGui(bool mask)
    {
        _MaskGuiMode = mask;

        if (m_mainMaterial != null)
        {
            Refresh();
        }
    }

    /// <summary>
    /// Refreshes only when the value changes.
    /// </summary>
    public void SetIgnoreIngnoreList(bool ignoreIgnoreList)
    {
        if (m_ignoreIgnoreList != ignoreIgnoreList)
        {
            m_ignoreIgnoreList = ignoreIgnoreList;
            Refresh();
        }
    }

    /// <summary>
    /// Inspector edits are applied only while the component is active and enabled; otherwise
    /// OnEnable applies them.
    /// </summary>
    void OnValidate()
    {
        if (isActiveAndEnabled)
        {
            Refresh();
        }
    }

    void OnEnable()
    {
        Refresh();
    }

    void OnDisable()
    {
        SetDefault();
    }

    void OnDestroy() 
    {
        SetDefault();
    }

    /// <summary>
    /// Resets the text tracking fields because the text material is destroyed below; the next
    /// Refresh builds a new one and has to reapply MASK and GREY.
    /// </summary>
    private void SetDefault() 
    {

        m_GreyText = false;
        m_GreyTextValue = 0;
        m_currentMaskGuiMode = false;

        Material defaultMat = SharedMST.Instance.MATERIAL_DEFAULT_SPRITE;

        if (m_spriteRenderer != null)
        {
            m_spriteRenderer.sharedMaterial = defaultMat;
        }
        else if (m_image != null)
        {
            m_image.material = SharedMST.Instance.MATERIAL_DEFAULT_SPRITE;
        }
        else if (m_rawImage != null)
        {
            m_rawImage.material = SharedMST.Instance.MATERIAL_DEFAULT_SPRITE;
        }

        // Texts
        Text[] childTexts = GetComponentsInChildren<Text>(true);

        foreach (var text in childTexts)
        {
            text.material = null;
        }

        if (m_TextMaterial != null)
        {
            // Destroy cannot be used outside play mode, so edit mode uses DestroyImmediate.
            if (Application.isPlaying)
            {
                Destroy(m_TextMaterial);
            }
            else
            {
                DestroyImmediate(m_TextMaterial);
            }
        }
        m_TextMaterial = null;

        // Images and RawImages, like Texts, are left with no assigned material.
        Image[] childImages = GetComponentsInChildren<Image>(true);

        foreach (var image in childImages)
        {
            image.material = null;
        }

        RawImage[] childRawImages = GetComponentsInChildren<RawImage>(true);

        foreach (var image in childRawImages)
        {
            image.material = null;
        }

        SpriteRenderer[] childSprites = GetComponentsInChildren<SpriteRenderer>(true);

        // Every SpriteRenderer here, the root's own included, ends with the shared normal default
        // material.
        foreach (var sprite in childSprites)
        {
            sprite.material = SharedMST.Instance.MATERIAL_DEFAULT_NORMAL;
        }
    }
}

/// <summary>
/// Color recorded from one child, and the DynamicShaderCore that renders that child with this color
/// multiplied by _Color.
/// </summary>
class ColorMaterialPair
{
    public Color _Color;
    public DynamicShaderCore _DynamicShader;
}
