using System;

namespace Calnetro.Core.Services
{
    public static class DateTimeExtensions
    {
        /// <summary>
        /// Relabels the value as UTC without shifting it, so the calendar date stays the same.
        /// </summary>
        public static DateTime ToUTCKind(this DateTime date)
        {
            return DateTime.SpecifyKind(date, DateTimeKind.Utc);
        }
    }
}
