/*
 * Shows the averaged frame rate from a sibling FPSCounter in a TextMesh, updating the text at most
 * every half second. It also puts a sprite and the text mesh on one sorting layer, with the text
 * one order above the sprite.
 */
using UnityEngine;
[RequireComponent(typeof(FPSCounter))]
[ExecuteInEditMode]
public class FPSDisplay : MonoBehaviour
{
    private FPSCounter m_fpsCounter;
    private TextMesh m_textMesh;
    public SpriteRenderer _spriteRenderer;
    public MeshRenderer _meshRenderer;

    private float m_lastUpdate;

    public string SortingLayerName = "UI";
    public int SortingOrder = 1000;

    private void Awake()
    {
        m_fpsCounter = GetComponent<FPSCounter>();
        m_textMesh = GetComponent<TextMesh>();
        // LayerRefresh uses both public renderer fields and skips any that are not yet assigned
        // when Awake or OnValidate runs.
        LayerRefresh();
    }

    private void LayerRefresh()
    {
        if (_spriteRenderer != null)
        {
            _spriteRenderer.sortingLayerName = SortingLayerName;
            _spriteRenderer.sortingOrder = SortingOrder;
        }
        if (_meshRenderer != null)
        {
            _meshRenderer.sortingLayerName = SortingLayerName;
            _meshRenderer.sortingOrder = SortingOrder + 1;
        }

    }

    void OnValidate()
    {
        LayerRefresh();
    }

    void Update()
    {
        if (Time.time > m_lastUpdate)
        {
            m_textMesh.text = "fps: " + m_fpsCounter.AverageFPS;
            m_lastUpdate = Time.time + 0.5f;
        }
    }
}
