/*
 * Pins down the exact text of the thousands-grouping and time-formatting helpers, including
 * negative numbers, zero seconds and values over a day.
 */
using Assets.Scripts.Core.Helpers;
using DorlaVia.Utils;
using Xunit;

namespace GameTests.Core
{
    public class FormattingTests
    {
        [Theory]
        [InlineData(999, "999")]
        [InlineData(100000, "100,000")]
        [InlineData(-1234567, "-1,234,567")]
        public void LargeNumbersAreGroupedByThousands(long value, string text)
        {
            Assert.Equal(text, FormatHelper.FormatLargeNumber(value));
        }

        [Fact]
        public void TimeTextKeepsTheTwoLargestUnitsOrOnlyTheNonZeroOnes()
        {
            // 90061 seconds is 1 day, 1 hour, 1 minute and 1 second; Highest2 keeps the day and
            // hour and pads the second unit to two digits, and it accepts both double and float.
            Assert.Equal("1d01h", DateTimeHelper.TimeToStringHighest2(90061.0));
            Assert.Equal("1h01m", DateTimeHelper.TimeToStringHighest2(3661f));
            Assert.Equal("45s", DateTimeHelper.TimeToStringHighest2(45.0));
            // Reduct writes each non-zero unit without padding, so 0 seconds gives an empty
            // string.
            Assert.Equal("1h1m1s", DateTimeHelper.TimeToStringReduct(3661));
            Assert.Equal("", DateTimeHelper.TimeToStringReduct(0));
            // TimeToString on 90061 shows no day: hours, minutes and seconds each come out as 01.
            Assert.Equal("01h01m01", DateTimeHelper.TimeToString(90061f));
        }
    }
}
