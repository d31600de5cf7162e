// Stand-in for the Unity engine (Input, Gizmos, GUI): a key is down in the frame after PressKey; gizmos and IMGUI draw nothing.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        Escape = 27,
        P = 112
    }

    public static class Input
    {
        private static readonly Dictionary<KeyCode, int> s_PressedInFrame = new Dictionary<KeyCode, int>();
        private static int s_LastFrame;

        // True during the one frame in which the key went down.
        public static bool GetKeyDown(KeyCode key)
        {
            Sync();
            int frame;
            return s_PressedInFrame.TryGetValue(key, out frame) && frame == Time.frameCount;
        }

        // The key goes down in the next frame that Host.Frame runs.
        public static void PressKey(KeyCode key)
        {
            Sync();
            s_PressedInFrame[key] = Time.frameCount + 1;
        }

        // Frame numbers restart when the host resets the engine; presses from before are dropped.
        private static void Sync()
        {
            if (Time.frameCount < s_LastFrame)
            {
                s_PressedInFrame.Clear();
            }
            s_LastFrame = Time.frameCount;
        }
    }

    public static class Gizmos
    {
        public static Color color { get; set; } = Color.white;

        public static void DrawCube(Vector3 center, Vector3 size)
        {
        }

        public static void DrawLine(Vector3 from, Vector3 to)
        {
        }
    }

    public static class GUI
    {
        public static Color color { get; set; } = Color.white;
        public static Color contentColor { get; set; } = Color.white;
        public static Matrix4x4 matrix { get; set; }

        // Nobody clicks an IMGUI button here.
        public static bool Button(Rect position, string text)
        {
            return false;
        }

        public static void DrawTexture(Rect position, Texture image)
        {
        }
    }

    // Nothing is drawn, so the GUI matrix is left as it is.
    public static class GUIUtility
    {
        public static void ScaleAroundPivot(Vector2 scale, Vector2 pivotPoint)
        {
        }

        public static void RotateAroundPivot(float angle, Vector2 pivotPoint)
        {
        }
    }
}
