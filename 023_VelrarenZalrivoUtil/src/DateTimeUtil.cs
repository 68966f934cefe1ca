using System;

namespace Velraren.Zalrivo.Util
{
    /// <summary>
    /// Utility class for converting between local time and UTC time
    /// </summary>
    public static class DateTimeUtil
    {
        /// <summary>
        /// Has DateTimeKind.Unspecified; DateTime subtraction ignores Kind, so this acts as UTC
        /// midnight when taken from UtcNow.
        /// </summary>
        private static readonly DateTime _unixEpochStart = new DateTime(1970, 1, 1);
        public static DateTime UnixEpochStart { get { return _unixEpochStart; } }
        public static TimeSpan FromUnixEpoch { get { return DateTime.UtcNow - UnixEpochStart; } }

        /// <summary>
        /// Converts a ZALRIVO server time to the local time.
        /// </summary>
        /// <param name="date">A server time.</param>
        /// <returns>A local representation of date.</returns>
        public static DateTime ConvertServerTimeToLocalTime(DateTime date)
        {
            // SpecifyKind relabels the ticks without shifting them, so any input, even one marked
            // Local, is read as server UTC.
            DateTime utcDate = DateTime.SpecifyKind(date, DateTimeKind.Utc);
            return TimeZoneInfo.ConvertTime(utcDate, TimeZoneInfo.Local);
        }

        /// <summary>
        /// Converts the local time to a ZALRIVO server time.
        /// </summary>
        /// <param name="date">A local time.</param>
        /// <returns>A UTC time.</returns>
        public static DateTime ConvertLocalTimeToServerTime(DateTime date)
        {
            // Any input is relabelled as local time before conversion, whatever its Kind was.
            DateTime localDate = DateTime.SpecifyKind(date, DateTimeKind.Local);
            return TimeZoneInfo.ConvertTime(localDate, TimeZoneInfo.Utc);
        }

        /// <summary>
        /// Returns number of months between days (positive number)
        /// </summary>
        /// <param name="date1">First date</param>
        /// <param name="date2">Second date</param>
        public static int MonthsDiff(DateTime date1, DateTime date2)
        {
            // Only year and month count, days are ignored: 31 Jan 2020 vs 1 Dec 2019 gives 24241 -
            // 24240 = 1.
            return Math.Abs((date1.Year * 12 + date1.Month) - (date2.Year * 12 + date2.Month));
        }

        /// <summary>
        /// Converts TimeSpan to string in format +/-HH:MM
        /// </summary>
        /// <param name="input">TimeSpan input</param>
        public static string TimeSpanFormatSHHMM(TimeSpan input)
        {
            // The custom "hh\:mm" format never writes a sign, so it is prepended here; -5h30m
            // gives "-05:30".
            string sign = input.CompareTo(TimeSpan.Zero) < 0 ? "-" : "+";
            return sign + input.ToString("hh\\:mm");
        }
    }
}
