/*
 * How a capture is taken: by reading pixels or by rendering to a texture.
 */
using UnityEngine;

namespace Assets.Scripts.Core.Helpers
{
    public enum CaptureMethod : int
    {
        ReadPixels = 0,
        RenderToTex = 1
    }
}
