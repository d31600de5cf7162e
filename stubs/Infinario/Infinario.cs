// Stand-in for the Infinario analytics SDK: the command interface, the time helpers and the track endpoint's
// name that the game's TrackCommand uses.
using System;

namespace Infinario
{
    public static class Utils
    {
        // NaN stands for a time not given.
        public static bool IsDoubleDefined(double value)
        {
            return !double.IsNaN(value);
        }

        // Seconds since the Unix epoch, UTC.
        public static double GetCurrentTimestamp()
        {
            return (DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds;
        }
    }

    public static class Constants
    {
        public const string ENDPOINT_TRACK = "track";
    }
}

namespace Infinario.Commands
{
    public interface Command
    {
        object Execute();
    }
}
