/*
 * Converts the current weekday into the DaysOfWeek flag form and counts the days forward to the
 * next weekday set in a flag mask.
 */
using System;

namespace Velraren.Zalrivo.Model
{
    public class DaysOfWeekUtil
    {
        public static DaysOfWeek Today
        {
            get
            {
                // Uses UTC, so near midnight the result can differ from the local day.
                DateTime d = DateTime.UtcNow;
                switch (d.DayOfWeek)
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

        // Returns number of days till next bit in mask
        public static int TillNext(DaysOfWeek mask)
        {
            // Counting starts from tomorrow, so today never matches at step zero. Example: on a
            // Friday with a mask of Monday, Saturday is 1, Sunday 2 and Monday 3, so it returns 3.
            DaysOfWeek current = Today;

            int count = 0;
            do
            {
                // After Sunday comes Monday; every other day shifts one bit to the next day.
                if (current == DaysOfWeek.Sunday)
                {
                    current = DaysOfWeek.Monday;
                }
                else
                {
                    current = (DaysOfWeek)((int)current << 1);
                }
                ++count;
                if (count == 7)
                {
                    // Seven steps bring the walk back to today, so a mask holding only today, or
                    // no day at all, yields 7.
                    return 7;
                }
            } while ((int)(current & mask) == 0);

            return count;
        }
    }
}
