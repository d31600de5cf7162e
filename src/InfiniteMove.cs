/*
 * Scrolls the main texture of a sprite or UI element endlessly by advancing a UV offset on every
 * Update2 call. The offset, scale and brightness are written to a private material built from the
 * InfiniteMove2 shader. OnEnable creates that material once, installs it through a RendererWrapper
 * bound to this object, and applies the optional mask and blend choice via Refresh. OnDisable and
 * OnDestroy swap the shared default material back in.
 */
using UnityEngine;

public class InfiniteMove : UpdateInEditor
{
    public const string _MainTex = "_MainTex";

    public const string _MainTex2 = "_MainTex2";

    public const string K_ALPHA_MASK = "ALPHA_MASK";

    public const string _OffsetXKey = "_OffsetX";

    public const string _OffsetYKey = "_OffsetY";

    public const string _BrightnessKey = "_Brightness";

    public float _OffsetXSpeed;

    public float _OffsetYSpeed;

    public float _OffsetX;

    public float _OffsetY;

    public float _ScaleX = 1f;

    public float _ScaleY = 1f;

    public float _Brightness = 1f;

    public Texture2D _Mask;

    /// <summary>
    /// A zone whose x equals its y disables wrapping on that axis; otherwise x is the threshold and
    /// y is the value the offset jumps to.
    /// </summary>
    public Vector2 ZoneY;

    public Vector2 ZoneX;

    public bool _BlendModeAdd;

    private Assets.External_Assets.TSFX.core.RendererWrapper m_RendererWrapper;

    private Material m_Material;

    /// <summary>
    /// Holds a value from the first OnEnable onward, which is how OnDestroy tells whether the
    /// wrapper was ever set up.
    /// </summary>
    private Color? m_Inicialized;

    private void Refresh()
    {
        if (_Mask != null)
        {
            m_Material.EnableKeyword(K_ALPHA_MASK);
            m_Material.SetTexture(_MainTex2, _Mask);
        }
        else
        {
            m_Material.DisableKeyword(K_ALPHA_MASK);
        }
        // Both branches send the same source value; only the destination value differs between
        // normal and additive blending.
        if (!_BlendModeAdd)
        {
            m_Material.SetInt("MySrcMode", 5);
            m_Material.SetInt("MyDstMode", 10);
        }
        else
        {
            m_Material.SetInt("MySrcMode", 5);
            m_Material.SetInt("MyDstMode", 1);
        }
    }

    protected override void OnEnable()
    {
        if (m_Material == null)
        {
            m_Material = new Material(Shader.Find("ts/anim/InfiniteMove2"));
        }
        if (m_RendererWrapper == null)
        {
            m_RendererWrapper = new Assets.External_Assets.TSFX.core.RendererWrapper();
            m_RendererWrapper.SetGameObject(base.gameObject);
        }
        m_RendererWrapper.SetMaterial(m_Material);
        this.m_Inicialized = default(Color);
        base.OnEnable();
        // Refresh runs only here, so changes to _Mask or _BlendModeAdd take effect on the next
        // enable.
        Refresh();
    }

    private void OnDestroy()
    {
        if (this.m_Inicialized.HasValue)
        {
            m_RendererWrapper.SetMaterial(Assets.External_Assets.TSFX.core.SharedMST.Instance.MATERIAL_DEFAULT_NORMAL);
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
        m_RendererWrapper.SetMaterial(Assets.External_Assets.TSFX.core.SharedMST.Instance.MATERIAL_DEFAULT_NORMAL);
        base.OnDisable();
    }

    protected override void Update2()
    {
        float deltaTime = GetDeltaTime();
        _OffsetX += deltaTime * _OffsetXSpeed;
        _OffsetY += deltaTime * _OffsetYSpeed;
        // With ZoneX (1, 0) and speed 0.5, _OffsetX snaps back to 0 once it passes 1. For a
        // negative speed, x acts as a lower bound instead, so with ZoneX (-1, 0) the offset snaps
        // from below -1 back to 0.
        if (ZoneX.x != ZoneX.y)
        {
            if (_OffsetXSpeed > 0f)
            {
                if (_OffsetX > ZoneX.x)
                {
                    _OffsetX = ZoneX.y;
                }
            }
            else if (_OffsetXSpeed < 0f && _OffsetX < ZoneX.x)
            {
                _OffsetX = ZoneX.y;
            }
        }
        if (ZoneY.x != ZoneY.y)
        {
            if (_OffsetYSpeed > 0f)
            {
                if (_OffsetY > ZoneY.x)
                {
                    _OffsetY = ZoneY.y;
                }
            }
            else if (_OffsetYSpeed < 0f && _OffsetY < ZoneY.x)
            {
                _OffsetY = ZoneY.y;
            }
        }
        m_Material.SetFloat(_BrightnessKey, _Brightness);
        m_Material.SetTextureOffset(_MainTex, new Vector2(_OffsetX, _OffsetY));
        m_Material.SetTextureOffset(_MainTex, new Vector2(_OffsetX, _OffsetY));
        m_Material.SetTextureScale(_MainTex, new Vector2(_ScaleX, _ScaleY));
    }
}
