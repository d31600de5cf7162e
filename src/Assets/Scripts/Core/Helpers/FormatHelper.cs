/*
 * Turns a long into its decimal text with a comma between every three digits, reusing one static
 * StringBuilder that is cleared at the start of each call.
 */
using System.Text;

namespace Assets.Scripts.Core.Helpers {
    public class FormatHelper {
        private static readonly StringBuilder StringBuilder = new StringBuilder( 20 );

        public static string FormatLargeNumber( long value ) {
            // https://stackoverflow.com/questions/2812509/is-there-a-function-in-c-to-split-a-number-into-groups-of-3
            FormatHelper.StringBuilder.Length = 0;
            FormatHelper.StringBuilder.Append( value );
            int signOffset = value < 0 ? 1 : 0;
            int digitCount = FormatHelper.StringBuilder.Length - signOffset;
            if( digitCount > 3 ) {
                int initialOffset = digitCount % 3;
                if( initialOffset == 0 ) {
                    initialOffset += 3;
                }
                // Trace for -1234567: signOffset is 1, there are seven digits and initialOffset is
                // 1, so commas go in at index 2 and then 6, giving -1,234,567; the step is 4
                // because each insert lengthens the text by one character.
                for( int i = signOffset + initialOffset; i < FormatHelper.StringBuilder.Length; i += 3 + 1 ) {
                    FormatHelper.StringBuilder.Insert( i, ',' );
                }
            }
            return FormatHelper.StringBuilder.ToString();
        }
    }
}
