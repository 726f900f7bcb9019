/*
 * Converts a DateTime to milliseconds since the Unix epoch, shifting Local times to UTC first.
 */
using System;

namespace LanreRo.Droid.Utilities
{
    public static partial class Helper
    {
        public static long GetTotalMilliseconds(DateTime date)
        {
            var startTime = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            // Unspecified times count as UTC, and the cast truncates fractional milliseconds.
            return (long) ((date.Kind == DateTimeKind.Local ? date.ToUniversalTime() : date) - startTime).TotalMilliseconds;
        }
    }
}
