/*
 * Parses RRGGBB or RRGGBBAA hex text, with or without '#', into a Unity Color with every channel
 * scaled into the 0-1 range.
 */
using UnityEngine;

namespace DorlaVia.Utils
{
    public class ColorHelper
    {
        /// <summary>
        /// Equals 1/255, so a byte of 255 maps to 1.0 and 128 maps to about 0.502.
        /// </summary>
        private const float OneOver255 = 0.0039215686274509803921568627451f;

        public static Color ConvertStringToColor(string hex)
        {
            // remove the # if there is one
            hex = hex.Replace("#", string.Empty);

            byte alpha = 255;
            // Strings shorter than six characters make Substring throw; a non-hex pair makes
            // byte.Parse throw.
            byte red = byte.Parse(hex.Substring(0, 2), System.Globalization.NumberStyles.HexNumber);
            byte green = byte.Parse(hex.Substring(2, 2), System.Globalization.NumberStyles.HexNumber);
            byte blue = byte.Parse(hex.Substring(4, 2), System.Globalization.NumberStyles.HexNumber);

            // Any length other than 8 keeps full alpha. For example, "#FF8000" gives (1, 0.502, 0,
            // 1), and a 7-character string ignores its last character.
            if (hex.Length == 8)
            {
                alpha = byte.Parse(hex.Substring(6, 2), System.Globalization.NumberStyles.HexNumber);
            }


            var color = new Color(red * OneOver255, green * OneOver255, blue * OneOver255, alpha * OneOver255);
            
            return color;
        }
    }
}
