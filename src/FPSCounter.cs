using UnityEngine;

// Counts frames in real time: AverageFPS is the frame rate over the last half second.
public class FPSCounter : MonoBehaviour
{
    private int m_frames;
    private float m_elapsed;

    public float AverageFPS { get; private set; }

    private void Update()
    {
        m_frames++;
        m_elapsed += Time.unscaledDeltaTime;
        if (m_elapsed >= 0.5f)
        {
            AverageFPS = m_frames / m_elapsed;
            m_frames = 0;
            m_elapsed = 0f;
        }
    }
}
