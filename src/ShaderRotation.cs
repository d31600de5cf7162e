/*
 * Spins the image of a sprite or UI element by feeding an ever-growing angle to a material built
 * from the AdvancedRotationScale shader. Refresh does this work for OnEnable, OnValidate and each
 * Update2 call. It finds the renderer once, sets the angle, advances it by elapsed time times
 * _RotationSpeed, and reassigns the material.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShaderRotation : UpdateInEditor
{
    public float _RotationSpeed;

    /// <summary>
    /// Accumulated angle rather than a speed; it is written before being advanced, so the shader
    /// always receives the value from the previous call.
    /// </summary>
    private float m_currentRotationSpeed;

    private bool m_Inicialized;

    private Material m_Material;

    private SpriteRenderer m_spriteRenderer;

    private Image m_image;

    private RawImage m_rawImage;

    protected override void OnEnable()
    {
        base.OnEnable();
        Refresh();
    }

    private void OnValidate()
    {
        if (base.isActiveAndEnabled)
        {
            Refresh();
        }
    }

    private void Refresh()
    {
        if (!m_Inicialized)
        {
            m_Inicialized = true;
            // Lookup order is SpriteRenderer, then Image, then RawImage; only the first one found
            // receives the material.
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
            m_Material = new Material(Shader.Find("ts/anim/AdvancedRotationScale"));
        }
        m_Material.SetFloat("_rZ", m_currentRotationSpeed);
        m_currentRotationSpeed += GetDeltaTime() * _RotationSpeed;
        if (m_spriteRenderer != null)
        {
            m_spriteRenderer.sharedMaterial = m_Material;
        }
        else if (m_image != null)
        {
            m_image.material = m_Material;
        }
        else if (m_rawImage != null)
        {
            m_rawImage.material = m_Material;
        }
    }

    private void OnDestroy()
    {
        m_Inicialized = false;
        if (m_Material != null)
        {
            if (Application.isPlaying)
            {
                Destroy(m_Material);
            }
            else
            {
                DestroyImmediate(m_Material);
            }
            m_Material = null;
        }
    }

    protected override void OnDisable()
    {
        base.OnDisable();
    }

    protected override void Update2()
    {
        Refresh();
    }
}
