/*
 * Time helpers that treat server times as UTC and convert them to and from the machine's local
 * time zone. They also provide the Unix epoch and the time elapsed since it.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace Velraren.Zalrivo.Util
{
    public static class DateTimeUtil
    {
        /// <summary>
        /// From Unix epoch start.
        /// </summary>
        public static DateTime UnixEpochStart {
            get { return _unixEpochStart; }
        }
        /// <summary>
        /// Time since Unix epoch start.
        /// </summary>
        public static TimeSpan FromUnixEpoch {
            // The epoch value has Unspecified kind, and DateTime subtraction ignores kind, so the
            // difference from UtcNow is taken as if the epoch were UTC.
            get { return DateTime.UtcNow - UnixEpochStart; }
        }

        public static DateTime ConvertServerTimeToLocalTime(DateTime date)
        {
            // SpecifyKind relabels the value as UTC without shifting its ticks, so an input with
            // Unspecified or Local kind is still converted as a UTC time.
            DateTime dateSpecified = DateTime.SpecifyKind(date, DateTimeKind.Utc);
            DateTime localDate = TimeZoneInfo.ConvertTime(dateSpecified, TimeZoneInfo.Local);
            return localDate;
        }

        public static DateTime ConvertLocalTimeToServerTime(DateTime date)
        {
            // The value is relabelled as Local without changing its ticks, so ConvertTime applies
            // the local offset and any daylight rule.
            DateTime dateSpecified = DateTime.SpecifyKind(date, DateTimeKind.Local);
            DateTime serverDate = TimeZoneInfo.ConvertTime(dateSpecified, TimeZoneInfo.Utc);
            return serverDate;
        }

        #region Constants
        private static readonly DateTime _unixEpochStart = new DateTime(1970, 1, 1);
        #endregion
    }
}
