/*
 * Captures the current screen into a new Texture2D at a chosen width, either by reading the active
 * buffer or by rendering every camera into a temporary RenderTexture. ToTextureWidth does all the
 * capturing; the scale and full-screen variants only work out a width for it. The blurred variants
 * pass its result through BlurHelper.Blur, and the sprite variants wrap the texture in a Sprite. A
 * null texture from any step comes back as a null result.
 */
using UnityEngine;

namespace Assets.Scripts.Core.Helpers {
    public class ScreenshotHelper {
        public static Texture2D ToTextureWidth( int width = 200, CaptureMethod captureMethod = CaptureMethod.RenderToTex ) {
            // Height keeps the screen's aspect ratio: for a 1920x1080 screen and a width of 200,
            // aspect is 0.5625 and height becomes 112 after truncation. A full-width request skips
            // the division, so the height matches Screen.height exactly.
            int height;
            if( width == Screen.width ) {
                height = Screen.height;
            } else {
                float aspect = (float)Screen.height / (float)Screen.width;
                height = (int)( width * aspect );
            }
            if( captureMethod == CaptureMethod.ReadPixels ) {
                Texture2D textureTest = new Texture2D( width, height, TextureFormat.RGB24, false );
                // ReadPixels copies from whatever render target is active when this runs and takes
                // the bottom-left width by height pixels at their own size, so a width below the
                // screen width crops the image rather than scaling it.
                textureTest.ReadPixels( new Rect( 0f, 0f, width, height ), 0, 0 );
                textureTest.Apply();
                return textureTest;
            }
            if( captureMethod == CaptureMethod.RenderToTex ) {
                RenderTexture rt = new RenderTexture( width, height, 24 );
                Texture2D textureTest = new Texture2D( width, height, TextureFormat.RGB24, false );
                // Every camera draws into the same RenderTexture in Camera.allCameras order, so
                // later cameras paint over earlier ones.
                int camCount = Camera.allCameras.Length;
                for( int i = 0; i < camCount; i++ ) {
                    Camera cam = Camera.allCameras[i];
                    cam.targetTexture = rt;
                    cam.Render();
                    // Clearing targetTexture sends the camera back to drawing to the screen.
                    cam.targetTexture = null;
                }
                // ReadPixels reads from RenderTexture.active, so rt must be active here; Apply
                // then uploads the copied pixels, and active is reset before rt is destroyed.
                RenderTexture.active = rt;
                textureTest.ReadPixels( new Rect( 0f, 0f, width, height ), 0, 0 );
                textureTest.Apply();
                RenderTexture.active = null;
                Object.Destroy( rt );
                return textureTest;
            }
            // Any other CaptureMethod value yields null, and every caller below passes that null
            // on.
            return null;
        }

        public static Texture2D ToTextureScale( float widthScale = 1f, CaptureMethod captureMethod = CaptureMethod.RenderToTex ) {
            // A scale of exactly 1 passes Screen.width, so the exact full-screen height path in
            // ToTextureWidth is taken; otherwise a scale of 0.5 on a 1920-wide screen asks for
            // 960.
            if( widthScale == 1f ) {
                return ScreenshotHelper.ToTextureWidth( Screen.width, captureMethod );
            } else {
                return ScreenshotHelper.ToTextureWidth( (int)( (float)Screen.width * widthScale ), captureMethod );
            }
        }

        public static Texture2D ToTexture( CaptureMethod captureMethod = CaptureMethod.RenderToTex ) {
            return ScreenshotHelper.ToTextureWidth( Screen.width, captureMethod );
        }

        public static Texture2D BlurredToTextureWidth( int width = 200, int blurRadius = 2, int blurIterations = 2, CaptureMethod captureMethod = CaptureMethod.RenderToTex ) {
            Texture2D tex = ScreenshotHelper.ToTextureWidth( width, captureMethod );
            if( tex != null ) {
                tex = BlurHelper.Blur( tex, blurRadius, blurIterations, true );
            }
            return tex;
        }

        public static Texture2D BlurredToTextureScale( float widthScale = 1f, int blurRadius = 2, int blurIterations = 2, CaptureMethod captureMethod = CaptureMethod.RenderToTex ) {
            Texture2D tex = ScreenshotHelper.ToTextureScale( widthScale, captureMethod );
            if( tex != null ) {
                tex = BlurHelper.Blur( tex, blurRadius, blurIterations, true );
            }
            return tex;
        }

        public static Texture2D BlurredToTexture( int blurRadius = 2, int blurIterations = 2, CaptureMethod captureMethod = CaptureMethod.RenderToTex ) {
            Texture2D tex = ScreenshotHelper.ToTexture( captureMethod );
            if( tex != null ) {
                tex = BlurHelper.Blur( tex, blurRadius, blurIterations, true );
            }
            return tex;
        }

        public static Sprite BlurredToSpriteWidth( int width = 200, int blurRadius = 2, int blurIterations = 2, CaptureMethod captureMethod = CaptureMethod.RenderToTex ) {
            Texture2D tex = ScreenshotHelper.BlurredToTextureWidth( width, blurRadius, blurIterations, captureMethod );
            if( tex != null ) {
                // The pivot is the centre and one pixel maps to one world unit, so the sprite's
                // size in units equals the texture's size in pixels.
                return Sprite.Create( tex, new Rect( 0f, 0f, (float)tex.width, (float)tex.height ), new Vector2( 0.5f, 0.5f ), 1f );
            }
            return null;
        }

        public static Sprite BlurredToSpriteScale( float widthScale = 1f, int blurRadius = 2, int blurIterations = 2, CaptureMethod captureMethod = CaptureMethod.RenderToTex ) {
            Texture2D tex = ScreenshotHelper.BlurredToTextureScale( widthScale, blurRadius, blurIterations, captureMethod );
            if( tex != null ) {
                return Sprite.Create( tex, new Rect( 0f, 0f, (float)tex.width, (float)tex.height ), new Vector2( 0.5f, 0.5f ), 1f );
            }
            return null;
        }

        public static Sprite BlurredToSprite( int blurRadius = 2, int blurIterations = 2, CaptureMethod captureMethod = CaptureMethod.RenderToTex ) {
            Texture2D tex = ScreenshotHelper.BlurredToTexture( blurRadius, blurIterations, captureMethod );
            if( tex != null ) {
                return Sprite.Create( tex, new Rect( 0f, 0f, (float)tex.width, (float)tex.height ), new Vector2( 0.5f, 0.5f ), 1f );
            }
            return null;
        }

        public static Sprite ToSpriteWidth( int width = 200, CaptureMethod captureMethod = CaptureMethod.RenderToTex ) {
            Texture2D tex = ScreenshotHelper.ToTextureWidth( width, captureMethod );
            if( tex != null ) {
                return Sprite.Create( tex, new Rect( 0f, 0f, (float)tex.width, (float)tex.height ), new Vector2( 0.5f, 0.5f ), 1f );
            }
            return null;
        }

        public static Sprite ToSpriteScale( float widthScale = 1f, CaptureMethod captureMethod = CaptureMethod.RenderToTex ) {
            Texture2D tex = ScreenshotHelper.ToTextureScale( widthScale, captureMethod );
            if( tex != null ) {
                return Sprite.Create( tex, new Rect( 0f, 0f, (float)tex.width, (float)tex.height ), new Vector2( 0.5f, 0.5f ), 1f );
            }
            return null;
        }

        public static Sprite ToSprite( CaptureMethod captureMethod = CaptureMethod.RenderToTex ) {
            Texture2D tex = ScreenshotHelper.ToTexture( captureMethod );
            if( tex != null ) {
                return Sprite.Create( tex, new Rect( 0f, 0f, (float)tex.width, (float)tex.height ), new Vector2( 0.5f, 0.5f ), 1f );
            }
            return null;
        }
    }
}
