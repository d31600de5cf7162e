/*
 * Animates the brightness and shiny settings of the DynamicMaterial on the same GameObject, using
 * two ProgressTWithSequence timers read in Update2, an override from the UpdateInEditor base. Each
 * timer's value becomes an offset added to a base value: brightness through a sine or cosine
 * curve, shiny distortion through a quarter sine. Brightness goes in through SetBrightness with
 * setVariable false, so DynamicMaterial._Brightness stays the base. OnEnable creates the helpers
 * and calls Refresh, which loads timer settings and clears the completed flags; the Reset methods
 * restart a timer and call Refresh too.
 */
using Assets.External_Assets.TSFX;
using Assets.External_Assets.Utils.time;
using UnityEngine;

[RequireComponent(typeof(DynamicMaterial))]
public class DynamicMaterialAnimator : UpdateInEditor
{
    [Header("Brigthness Anim")]
    public bool _AutoAnimationBrightness;

    [Range(0,1)]
    public int _BrightnessType;

    [Range(0.025f, 3f)]
    public float _SpeedBrightness = 1;
    public int _RepeatsBrightness = -1;
    public Vector2 _BrightnessOverride = new Vector2(0,1);

    public float _FirstDelayBrightness;
    public float _DelayBrightness;

    public int _RepeatSequenceBrightness;
    public float _TimesSequenceDelayBrightness;

    [Header("Shiny Anim")]
    public bool _AutoAnimationShiny;

    [Range(0,1)]
    public float _LightSize = .25f;

    [Range(0,5)]
    public float _Intensity = 1f;

    [Range(-1,1)]
    public float _OnlyLight;

    [Range(1.5f,-1.5f)]
    public float _Distortion = 0;

    [Range(-1,1)]
    public float _LightBump = .18f;

    [Range(0,4)]
    public int _ShinyType;

    public bool _AnimateColor;
    public Color _ColorShiny = new Color(1,1,1,1);
    public Color _ColorShiny2 = new Color(1,1,1,1);


    public Texture2D _OverrideShinyType;

    [Range(0.025f, 3f)]
    public float _SpeedShiny = 1;
    public int _RepeatsShiny = -1;
    public Vector2 _ShinyOverride = new Vector2(1.55f, -1.5f);

    public float _FirstDelayShiny;
    public float _DelayShiny;

    public int _RepeatSequenceShiny;
    public float _TimesSequenDelayceShiny;

    [Range(0, 2)]
    [Header("Set Default(0-None,1-Completed,2-Delay)")]
    public int _DefautltType = 2;

    private DynamicMaterial m_DynamicMaterial;

    ProgressTWithSequence m_BrightnessSequence;
    ProgressTWithSequence m_ShinySequence;

    ShinyWrapper m_ShinyWrapper;

    private float m_AddBrightness;
    private float m_AddDistortion;

    /// <summary>
    /// Set once a timer reports completion; the matching branch in Update2 is then skipped until
    /// Refresh clears it.
    /// </summary>
    private bool m_CompletedBrightness;
    private bool m_CompletedShiny;

    private Color? m_Inicialized;

    protected override void Update2()
    {
        float deltaTime = GetDeltaTime();

        if (_AutoAnimationBrightness && !m_CompletedBrightness) 
        {
            // The first argument is deltaTime divided by _SpeedBrightness, so a value of 2 halves
            // the step; the second is the unscaled deltaTime.
            float valueBrightness = m_BrightnessSequence.Update(deltaTime / _SpeedBrightness, deltaTime);
            bool completedBrightnessLocal = m_BrightnessSequence.IsCompleted();
            // With _DefautltType 2 the offset is dropped whenever the timer is not progressing,
            // with 1 only once the timer has completed, and with 0 never, so the curve keeps being
            // applied.
            if ((_DefautltType == 2 && !m_BrightnessSequence.IsProgressing())  || (_DefautltType == 1 && completedBrightnessLocal)) 
            {
                m_AddBrightness = 0;
                m_DynamicMaterial.SetBrightness(m_AddBrightness + m_DynamicMaterial._Brightness, false);
                m_CompletedBrightness = completedBrightnessLocal;
            }
            else 
            {
                // For a timer value v from 0 to 1, type 0 uses sin(v·π), going from x to y and
                // back to x, and type 1 uses cos(v·π/2), going from y to x. With the default (0,1)
                // and v 0.5, the offset is 1 for type 0 and about 0.707 for type 1.
                if (_BrightnessType == 0)
                {
                    m_AddBrightness = Mathf.Lerp(_BrightnessOverride.x, _BrightnessOverride.y, Mathf.Sin(valueBrightness * 3.1415f));
                }
                else 
                {
                    m_AddBrightness = Mathf.Lerp(_BrightnessOverride.x, _BrightnessOverride.y, Mathf.Cos(valueBrightness * 1.57079f));
                }

                m_DynamicMaterial.SetBrightness(m_AddBrightness + m_DynamicMaterial._Brightness, false);
                m_CompletedBrightness = completedBrightnessLocal;
            }

        }
        else if(!_AutoAnimationBrightness && m_AddBrightness != 0)
        {
            // Runs once after auto brightness is switched off while an offset is still present,
            // putting back the base brightness.
            m_AddBrightness = 0;
            m_DynamicMaterial.SetBrightness(m_AddBrightness + m_DynamicMaterial._Brightness, false);
        }


        if (_AutoAnimationShiny && !m_CompletedShiny) 
        {
            float shinyValue = m_ShinySequence.Update(deltaTime / _SpeedShiny, deltaTime);
            bool completedLocalShiny = m_ShinySequence.IsCompleted();

            // Same default handling as brightness; here the shiny effect is switched off and
            // distortion returns to _Distortion.
            if ((_DefautltType == 2 && !m_ShinySequence.IsProgressing()) || (_DefautltType == 1 && completedLocalShiny)) 
            {
                m_AddDistortion = 0;
                m_DynamicMaterial.SetShiny(false);
                m_ShinyWrapper.Distortion(m_AddDistortion + _Distortion);

                m_CompletedShiny = completedLocalShiny;

            }
            else 
            {
                m_DynamicMaterial.SetShiny(true);

                // sin(v·π/2) moves the offset from x to y as v goes from 0 to 1. With the default
                // (1.55, -1.5), v 0.5 gives 1.55 + 0.707·(-3.05) ≈ -0.61, and _Distortion is then
                // added.
                m_AddDistortion = Mathf.Lerp(_ShinyOverride.x, _ShinyOverride.y, Mathf.Sin(shinyValue * 1.57079f));

                if (_AnimateColor) 
                {
                    Color newColor = Color.Lerp(_ColorShiny, _ColorShiny2,  shinyValue);
                    m_ShinyWrapper.SetColorShiny(newColor);
                }

                m_ShinyWrapper.Distortion(m_AddDistortion + _Distortion);

                m_CompletedShiny = completedLocalShiny;
            }
        }
        else if (!_AutoAnimationShiny && m_AddDistortion != 0)
        {
            m_AddDistortion = 0;
            m_ShinyWrapper.Distortion(m_AddDistortion + _Distortion);
            m_DynamicMaterial.SetShiny(false);
        }
    }

    public void ResetBrightnessAnimation() 
    {
        if (m_BrightnessSequence != null)
        {
            m_BrightnessSequence.Reset(true);

            Refresh();
        }
    }

    public void ResetShinyAnimation() 
    {
        if (m_ShinySequence != null)
        {
            m_ShinySequence.Reset(true);
            Refresh();
        }
    }

    /// <summary>
    /// Loads the inspector values into both timers and clears the completed flags, so a finished
    /// animation can run again.
    /// </summary>
    private void Refresh() 
    {
        m_CompletedBrightness = false;
        m_CompletedShiny = false;

        m_BrightnessSequence.SetSettings(_RepeatsBrightness, _DelayBrightness, _FirstDelayBrightness, _RepeatSequenceBrightness, _TimesSequenceDelayBrightness);

        m_ShinySequence.SetSettings(_RepeatsShiny, _DelayShiny, _FirstDelayShiny, _RepeatSequenceShiny,  _TimesSequenDelayceShiny);

        // Init is called because the order of OnEnable between components is not fixed, and
        // DynamicMaterial's helpers may not exist yet. The ShinyWrapper gets the material only
        // while shiny animation is on.
        m_DynamicMaterial.Init();
        m_DynamicMaterial.SetShiny(_AutoAnimationShiny);

        if (_AutoAnimationShiny)
        {
            m_ShinyWrapper.SetSettings(m_DynamicMaterial.GetMaterial(), _LightSize, _Intensity ,_OnlyLight, _LightBump, _ShinyType, _ColorShiny, _OverrideShinyType);
        }
    }

    /// <summary>
    /// Turns shiny off and restores the base brightness before the base class disables, so no
    /// animated offset stays on the material.
    /// </summary>
    protected override void OnDisable()
    {
        m_DynamicMaterial.SetShiny(false);
        m_DynamicMaterial.SetBrightness(m_DynamicMaterial._Brightness, false);

        base.OnDisable();
    }

    protected override void OnEnable()
    {
        if (m_DynamicMaterial == null)
        {
           m_DynamicMaterial = gameObject.GetComponent<DynamicMaterial>();
        }

        if (m_BrightnessSequence == null) 
        {
            m_BrightnessSequence = new ProgressTWithSequence();
        }

        if (m_ShinySequence == null)
        {
            m_ShinySequence = new ProgressTWithSequence();
        }

        if (m_ShinyWrapper == null) 
        {
            m_ShinyWrapper = new ShinyWrapper();

        }

        // Flag only, read by OnDestroy.
        m_Inicialized = new Color();

        base.OnEnable();

        Refresh();

    }

    void OnDestroy()
    {
        if (m_Inicialized != null)
        {
            m_BrightnessSequence = null;
            m_ShinySequence = null;
            m_DynamicMaterial = null;
            m_ShinyWrapper = null;
        }
    }
}
