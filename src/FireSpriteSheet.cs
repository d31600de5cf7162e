/*
 * Drives an animated fire shader on either a SpriteRenderer or a UI Image on the same object.
 * OnEnable installs a material using the shader named in shader, either a freshly built
 * tempMaterial or the caller's ForceMaterial, and binds the FireSheet texture loaded from
 * Resources as _MainTex2. Update swaps between those two materials when ForceMaterial is assigned
 * or cleared, tracking which one is in use in ShaderChange. While ActiveChange is set, it also
 * copies the inspector values into the material every frame. OnDisable, and OnDestroy in edit
 * mode, put back a plain Sprites/Default material; where both renderers exist, the SpriteRenderer
 * path is always taken.
 */
using System;
using UnityEngine;

[ExecuteInEditMode]
[Serializable]
public class FireSpriteSheet : MonoBehaviour
{
    /// <summary>
    /// When assigned, this material replaces the generated tempMaterial, and its shader is
    /// overwritten with the fire shader rather than kept.
    /// </summary>
    [HideInInspector]
    public Material ForceMaterial;

    [HideInInspector]
    public Texture2D __MainTex2;

    /// <summary>
    /// Sent inverted: the shader receives 1 - _Alpha, so the default 1 sends 0 and 0.25 sends 0.75.
    /// </summary>
    [HideInInspector]
    [Range(0f, 1f)]
    public float _Alpha = 1f;

    /// <summary>
    /// _Value1 to _Value4 are copied unchanged to shader properties of the same names while
    /// ActiveChange is set; the Range attributes only limit the inspector slider, not values
    /// written from code, and _Value4 has no range at all.
    /// </summary>
    [HideInInspector]
    [Range(64f, 256f)]
    public float _Value1 = 64f;

    [HideInInspector]
    [Range(0f, 2f)]
    public float _Value2 = 1f;

    [HideInInspector]
    [Range(0f, 1f)]
    public float _Value3 = 1f;

    [HideInInspector]
    public float _Value4;

    [HideInInspector]
    public bool _AutoScrollX;

    [HideInInspector]
    [Range(0f, 10f)]
    public float _AutoScrollSpeedX;

    [HideInInspector]
    public bool _AutoScrollY;

    [HideInInspector]
    [Range(0f, 10f)]
    public float _AutoScrollSpeedY;

    /// <summary>
    /// While true, Update pushes every value to the material each frame; OnEnable turns it back on
    /// whenever no ForceMaterial is set.
    /// </summary>
    [HideInInspector]
    public bool ActiveChange = true;

    /// <summary>
    /// 0 while the generated tempMaterial is installed and 1 once ForceMaterial is, so Update
    /// reacts only on the frame where ForceMaterial changes between null and set.
    /// </summary>
    [HideInInspector]
    public int ShaderChange;

    private Material tempMaterial;

    /// <summary>
    /// Plain Sprites/Default material, built once in OnEnable, that OnDisable and OnDestroy
    /// restore.
    /// </summary>
    private Material defaultMaterial;

    /// <summary>
    /// Every callback re-fetches this when it is still null, so each path works whichever callback
    /// runs first.
    /// </summary>
    private UnityEngine.UI.Image CanvasImage;

    private string shader = "ts/anim/FireSheet";

    /// <summary>
    /// False until the atlas rectangle has been sent once; clearing it makes the next Update look
    /// the rectangle up again.
    /// </summary>
    public bool _setAtlases;

    private void Awake()
    {
        if (base.gameObject.GetComponent<UnityEngine.UI.Image>() != null)
        {
            CanvasImage = base.gameObject.GetComponent<UnityEngine.UI.Image>();
        }
    }

    private void Start()
    {
        // Start runs after OnEnable, so the texture is loaded and bound again here, and
        // ShaderChange is reset so Update treats the current material as the generated one.
        __MainTex2 = (Resources.Load("FireSheet") as Texture2D);
        ShaderChange = 0;
        if (base.gameObject.GetComponent<SpriteRenderer>() != null)
        {
            base.GetComponent<Renderer>().sharedMaterial.SetTexture("_MainTex2", __MainTex2);
        }
        else if (base.gameObject.GetComponent<UnityEngine.UI.Image>() != null)
        {
            CanvasImage.material.SetTexture("_MainTex2", __MainTex2);
        }
        // Clearing the flag makes the next Update with ActiveChange set fetch _TexcoordAtlas
        // again.
        _setAtlases = false;
    }

    /// <summary>
    /// Runs the same material sync on demand, so other code can apply changed values without
    /// waiting for the next frame.
    /// </summary>
    public void CallUpdate()
    {
        Update();
    }

    private void Update()
    {
        if (base.gameObject.GetComponent<UnityEngine.UI.Image>() != null && CanvasImage == null)
        {
            CanvasImage = base.gameObject.GetComponent<UnityEngine.UI.Image>();
        }
        // ForceMaterial has just been assigned while the generated material is active: drop
        // tempMaterial, install ForceMaterial with the fire shader, and move to state 1 so this
        // branch runs only once.
        if (ShaderChange == 0 && ForceMaterial != null)
        {
            ShaderChange = 1;
            if (tempMaterial != null)
            {
                DestroyImmediate(tempMaterial);
            }
            if (base.gameObject.GetComponent<SpriteRenderer>() != null)
            {
                base.GetComponent<Renderer>().sharedMaterial = ForceMaterial;
            }
            else if (base.gameObject.GetComponent<UnityEngine.UI.Image>() != null)
            {
                CanvasImage.material = ForceMaterial;
            }
            ForceMaterial.hideFlags = HideFlags.None;
            ForceMaterial.shader = Shader.Find(shader);
        }
        // ForceMaterial has been cleared after being used: build a new material from the fire
        // shader and return to state 0.
        if (ForceMaterial == null && ShaderChange == 1)
        {
            if (tempMaterial != null)
            {
                DestroyImmediate(tempMaterial);
            }
            tempMaterial = new Material(Shader.Find(shader));
            tempMaterial.hideFlags = HideFlags.None;
            tempMaterial.SetTexture("_MainTex2", __MainTex2);
            if (base.gameObject.GetComponent<SpriteRenderer>() != null)
            {
                base.GetComponent<Renderer>().sharedMaterial = tempMaterial;
            }
            else if (base.gameObject.GetComponent<UnityEngine.UI.Image>() != null)
            {
                CanvasImage.material = tempMaterial;
            }
            _setAtlases = false;
            ShaderChange = 0;
        }
        if (ActiveChange)
        {
            if (base.gameObject.GetComponent<SpriteRenderer>() != null)
            {
                base.GetComponent<Renderer>().sharedMaterial.SetFloat("_Alpha", 1f - _Alpha);
                base.GetComponent<Renderer>().sharedMaterial.SetFloat("_Value1", _Value1);
                base.GetComponent<Renderer>().sharedMaterial.SetFloat("_Value2", _Value2);
                base.GetComponent<Renderer>().sharedMaterial.SetFloat("_Value3", _Value3);
                base.GetComponent<Renderer>().sharedMaterial.SetFloat("_Value4", _Value4);
                // _TimeS is 1 at normal or slowed time and 1.25 whenever timeScale exceeds 1; for
                // example, timeScale 2 gives 1.25 and timeScale 1 gives 1.
                base.GetComponent<Renderer>().sharedMaterial.SetFloat("_TimeS", (!(Time.timeScale> 1f)) ? 1f : 1.25f);
                // The atlas lookup happens once; the flag is set even when the sprite is not a
                // sub-texture, so the check is not repeated every frame.
                if (!_setAtlases)
                {
                    if (Assets.External_Assets.TSFX.core.TextureHelper.IsSubTexture(base.gameObject.GetComponent<SpriteRenderer>()))
                    {
                        base.GetComponent<Renderer>().sharedMaterial.SetVector("_TexcoordAtlas", Assets.External_Assets.TSFX.core.TextureHelper.GetUvInAtlasVector4(base.GetComponent<SpriteRenderer>()));
                    }
                    _setAtlases = true;
                }
            }
            else if (base.gameObject.GetComponent<UnityEngine.UI.Image>() != null)
            {
                CanvasImage.material.SetFloat("_Alpha", 1f - _Alpha);
                CanvasImage.material.SetFloat("_Value1", _Value1);
                CanvasImage.material.SetFloat("_Value2", _Value2);
                CanvasImage.material.SetFloat("_Value3", _Value3);
                CanvasImage.material.SetFloat("_Value4", _Value4);
                CanvasImage.material.SetFloat("_TimeS", (!(Time.timeScale> 1f)) ? 1f : 1.25f);
                if (!_setAtlases)
                {
                    if (Assets.External_Assets.TSFX.core.TextureHelper.IsSubTexture(base.gameObject.GetComponent<UnityEngine.UI.Image>()))
                    {
                        CanvasImage.material.SetVector("_TexcoordAtlas", Assets.External_Assets.TSFX.core.TextureHelper.GetUvInAtlasVector4(base.gameObject.GetComponent<UnityEngine.UI.Image>()));
                    }
                    _setAtlases = true;
                }
            }
        }
    }

    private void OnDestroy()
    {
        if (base.gameObject.GetComponent<UnityEngine.UI.Image>() != null && CanvasImage == null)
        {
            CanvasImage = base.gameObject.GetComponent<UnityEngine.UI.Image>();
        }
        // Cleanup here happens only in the editor outside play mode; in play mode, destroying the
        // component leaves the material as it is.
        if (!Application.isPlaying && Application.isEditor)
        {
            if (tempMaterial != null)
            {
                DestroyImmediate(tempMaterial);
            }
            if (base.gameObject.activeSelf && defaultMaterial != null)
            {
                if (base.gameObject.GetComponent<SpriteRenderer>() != null)
                {
                    base.GetComponent<Renderer>().sharedMaterial = defaultMaterial;
                    base.GetComponent<Renderer>().sharedMaterial.hideFlags = HideFlags.None;
                }
                else if (base.gameObject.GetComponent<UnityEngine.UI.Image>() != null)
                {
                    CanvasImage.material = defaultMaterial;
                    CanvasImage.material.hideFlags = HideFlags.None;
                }
            }
        }
    }

    private void OnDisable()
    {
        if (base.gameObject.GetComponent<UnityEngine.UI.Image>() != null && CanvasImage == null)
        {
            CanvasImage = base.gameObject.GetComponent<UnityEngine.UI.Image>();
        }
        // activeSelf is false when the whole object was deactivated, so the default material is
        // restored only when this component alone is disabled.
        if (base.gameObject.activeSelf && defaultMaterial != null)
        {
            if (base.gameObject.GetComponent<SpriteRenderer>() != null)
            {
                base.GetComponent<Renderer>().sharedMaterial = defaultMaterial;
                base.GetComponent<Renderer>().sharedMaterial.hideFlags = HideFlags.None;
            }
            else if (base.gameObject.GetComponent<UnityEngine.UI.Image>() != null)
            {
                CanvasImage.material = defaultMaterial;
                CanvasImage.material.hideFlags = HideFlags.None;
            }
        }
    }

    private void OnEnable()
    {
        if (base.gameObject.GetComponent<UnityEngine.UI.Image>() != null && CanvasImage == null)
        {
            CanvasImage = base.gameObject.GetComponent<UnityEngine.UI.Image>();
        }
        // defaultMaterial survives disable and enable cycles and is built only the first time.
        if (defaultMaterial == null)
        {
            defaultMaterial = new Material(Shader.Find("Sprites/Default"));
        }
        if (ForceMaterial == null)
        {
            ActiveChange = true;
            if (tempMaterial != null)
            {
                DestroyImmediate(tempMaterial);
            }
            tempMaterial = new Material(Shader.Find(shader));
            tempMaterial.hideFlags = HideFlags.None;
            if (base.gameObject.GetComponent<SpriteRenderer>() != null)
            {
                base.GetComponent<Renderer>().sharedMaterial = tempMaterial;
            }
            else if (base.gameObject.GetComponent<UnityEngine.UI.Image>() != null)
            {
                CanvasImage.material = tempMaterial;
            }
            __MainTex2 = (Resources.Load("FireSheet") as Texture2D);
        }
        else
        {
            ForceMaterial.shader = Shader.Find(shader);
            ForceMaterial.hideFlags = HideFlags.None;
            if (base.gameObject.GetComponent<SpriteRenderer>() != null)
            {
                base.GetComponent<Renderer>().sharedMaterial = ForceMaterial;
            }
            else if (base.gameObject.GetComponent<UnityEngine.UI.Image>() != null)
            {
                CanvasImage.material = ForceMaterial;
            }
            __MainTex2 = (Resources.Load("FireSheet") as Texture2D);
        }
        // Runs only when the FireSheet resource loaded. Repeat wrapping makes UVs outside 0 to 1
        // tile the sheet, and the texture is bound on whichever material was just installed.
        if ((bool)__MainTex2)
        {
            __MainTex2.wrapMode = TextureWrapMode.Repeat;
            if (base.gameObject.GetComponent<SpriteRenderer>() != null)
            {
                base.GetComponent<Renderer>().sharedMaterial.SetTexture("_MainTex2", __MainTex2);
            }
            else if (base.gameObject.GetComponent<UnityEngine.UI.Image>() != null)
            {
                CanvasImage.material.SetTexture("_MainTex2", __MainTex2);
            }
        }
    }
}
