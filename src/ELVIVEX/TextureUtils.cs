/*
 * Decides whether a sprite shows only part of its texture rather than the whole image.
 */
namespace ELVIVEX {

    using UnityEngine;

    /// <summary>
    /// This contains various utility functions working with textures.
    /// </summary>
    public class TextureUtils {

        //========================================
        // Public section
        //----------------------------------------

        /// <summary>
        /// Returns true if given sprite is subtexture - if it is not the complete texture.
        /// </summary>
        public static bool IsSubTexture(Sprite sprite) {
            // A null sprite counts as not a subtexture rather than throwing.
            if (sprite==null) return false;
            var r = sprite.rect;
            var t = sprite.texture;
            // A packed sprite always counts as a subtexture; otherwise a 64x64 rect on a 128x64
            // texture fails the width match and returns true, and a missing texture returns false.
            return t != null && (sprite.packed || r.width != t.width || r.height != t.height);
        }
        // IsSubTexture

    } // class TextureUtils

} // namespace ELVIVEX
