/*
 * Converts the current UTC weekday into the DaysOfWeek flag type and counts the days until the
 * next day in a flag mask. TillNext starts from Today and steps forward one bit per day.
 */
using System;

namespace Velraren.Zalrivo.Model
{
    public static class DaysOfWeekUtil
    {
        public static DaysOfWeek Today
        {
            get
            {
                // UTC, not local time, so near midnight this can differ from the local weekday.
                var now = DateTime.UtcNow;

                switch (now.DayOfWeek)
                {
                    case DayOfWeek.Monday:
                        return DaysOfWeek.Monday;
                    case DayOfWeek.Tuesday:
                        return DaysOfWeek.Tuesday;
                    case DayOfWeek.Wednesday:
                        return DaysOfWeek.Wednesday;
                    case DayOfWeek.Thursday:
                        return DaysOfWeek.Thursday;
                    case DayOfWeek.Friday:
                        return DaysOfWeek.Friday;
                    case DayOfWeek.Saturday:
                        return DaysOfWeek.Saturday;
                    case DayOfWeek.Sunday:
                        return DaysOfWeek.Sunday;
                    default:
                        return DaysOfWeek.None;
                }
            }
        }


        /// <summary>
        /// Counts from tomorrow, so the result is 1 to 7. For example, if Today is Friday and the
        /// mask holds only Monday, it steps Saturday (1), Sunday (2), Monday (3) and returns 3.
        /// </summary>
        public static int TillNext(this DaysOfWeek mask)
        {
            DaysOfWeek now = Today;
            int dayCounter = 0;
            do
            {
                // Moving to the next day relies on each day being one bit: Sunday, the highest,
                // wraps back to Monday, and any other day shifts left by one bit.
                now = now == DaysOfWeek.Sunday ? DaysOfWeek.Monday : (DaysOfWeek) (((int) now) << 1);
                dayCounter++;
                // Caps the search at one week, so a mask matching only today, or an empty mask,
                // returns 7 instead of looping forever.
                if (dayCounter == 7)
                {
                    return 7;
                }
            } while ((now & mask) == 0);
            return dayCounter;
        }
    }
}
