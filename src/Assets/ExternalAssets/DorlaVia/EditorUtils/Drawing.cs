/*
 * Draws a line in IMGUI by scaling and rotating a 1x1 texture through the GUI matrix. The
 * overloads fill in GUI.contentColor and a width of 1. The Rect overloads draw the diagonal from
 * the top-left corner to the bottom-right corner. The texture is created once and kept in the
 * static lineTex.
 */
using UnityEngine;

namespace Assets.ExternalAssets.DorlaVia.EditorUtils
{
    public class Drawing
    {
        public static Texture2D lineTex;

        public static void DrawLine(Rect rect) { DrawLine(rect, GUI.contentColor, 1f); }
        public static void DrawLine(Rect rect, Color color) { DrawLine(rect, color, 1f); }
        public static void DrawLine(Rect rect, float width) { DrawLine(rect, GUI.contentColor, width); }
        public static void DrawLine(Rect rect, Color color, float width)
        {
            DrawLine(new Vector2(rect.x, rect.y), new Vector2(rect.x + rect.width, rect.y + rect.height), color, width);
        }
        public static void DrawLine(Vector2 pointA, Vector2 pointB) { DrawLine(pointA, pointB, GUI.contentColor, 1f); }
        public static void DrawLine(Vector2 pointA, Vector2 pointB, Color color) { DrawLine(pointA, pointB, color, 1f); }
        public static void DrawLine(Vector2 pointA, Vector2 pointB, float width) { DrawLine(pointA, pointB, GUI.contentColor, width); }
        public static void DrawLine(Vector2 pointA, Vector2 pointB, Color color, float width)
        {
            Matrix4x4 matrix = GUI.matrix;
            if (!lineTex) { lineTex = new Texture2D(1, 1); }
            Color savedColor = GUI.color;
            GUI.color = color;
            // Vector3.Angle is unsigned (0 to 180). The next line makes it negative when B lies
            // above A, so A(0,0) to B(10,-10) rotates by -45 degrees.
            float angle = Vector3.Angle(pointB - pointA, Vector2.right);
            if (pointA.y > pointB.y) { angle = -angle; }
            // Stretches the unit texture into a rectangle that is as long as the segment and width
            // units thick, pivoting near A.
            GUIUtility.ScaleAroundPivot(new Vector2((pointB - pointA).magnitude, width), new Vector2(pointA.x, pointA.y + 0.5f));
            GUIUtility.RotateAroundPivot(angle, pointA);
            GUI.DrawTexture(new Rect(pointA.x, pointA.y, 1, 1), lineTex);
            // Restores the saved matrix and colour so that later GUI calls are not scaled, rotated
            // or tinted.
            GUI.matrix = matrix;
            GUI.color = savedColor;
        }
    }
}
