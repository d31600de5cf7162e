/*
 * Renders the main camera into a small offscreen texture, copies its pixels into a readable
 * texture, blurs them with LinearBlur and wraps the result in a sprite centred on its pivot, at
 * one pixel per unit.
 */
using System;
using UnityEngine;

namespace Assets.External_Assets.Utils.screenshot
{
  
    public static class ScreenshotHelper
    {
        public static Sprite TakeScreenshot(int widthSize = 200, int blurRadius = 2, int blurIterations = 2)
        {
            float screenProportion = (float)Screen.height / (float)Screen.width;
            int width = widthSize;
            // Height follows the screen's aspect ratio: on a 1080x1920 screen with width 200, 200
            // * 1.778 gives 355 after truncation.
            int height = (int)(width * screenProportion);
            
            RenderTexture renderTexture = new RenderTexture(width, height, 24, RenderTextureFormat.Default);
            Camera.main.targetTexture = renderTexture;
            Camera.main.Render();
            // ReadPixels reads from RenderTexture.active, so the render texture must be active
            // before pixels are copied.
            RenderTexture.active = renderTexture;
            Texture2D texture2D = new Texture2D(width, height, TextureFormat.RGB24, false);
            texture2D.ReadPixels(new Rect(0.0f, 0.0f, (float)width, (float)height), 0, 0);
            texture2D.Apply();
            LinearBlur linearBlur = new LinearBlur();
            texture2D = linearBlur.Blur(texture2D, blurRadius, blurIterations);
            RenderTexture.active = null;
            // The camera's target is cleared before the render texture is destroyed, so the camera
            // renders to the screen again.
            Camera.main.targetTexture = null;
            RenderTexture.active = null;
            UnityEngine.Object.Destroy(renderTexture);
            linearBlur.Dispose();
            linearBlur = null;
            return Sprite.Create(texture2D, new Rect(0.0f, 0.0f, (float)width, (float)height), new Vector2(0.5f, 0.5f), 1f);
        }
    }


}
