/*
 * Builds a random identifier by Base64-encoding a new Guid, removing the padding and the '+' and
 * '/' characters, and cutting the result to the requested length.
 */
using System;
using System.Text;

namespace DorlaVia.Utils
{
    public class StringHelper
    {
        /// <summary>
        /// A shared builder with a capacity of 50; GetGloballyUniqueID does not use it.
        /// </summary>
        public static StringBuilder StringBuilder = new StringBuilder(50);

        public static string GetGloballyUniqueID(int length = 15)
        {
            // A 16-byte Guid encodes to 24 Base64 characters, two of which are '=' padding, which
            // leaves at most 22.
            if (length > 22) throw new ArgumentOutOfRangeException("Max Guid length is 22! Entered: " + length);

            Guid guid;
            var sb = new StringBuilder(25);
            do
            {
                guid = Guid.NewGuid();
                sb.Length = 0;
                sb.Append(Convert.ToBase64String(guid.ToByteArray()));
                sb.Replace("=", string.Empty);
                sb.Replace("+", string.Empty);
                // Removing '+' and '/' can leave fewer characters than requested, so the loop
                // draws new Guids until one is long enough.
                sb.Replace("/", string.Empty);
            } while (sb.Length < length);

            return sb.ToString(0, length);
        }
    }
}
