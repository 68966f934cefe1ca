/*
 * Packs a DaysOfWeek flag set and a MonthsEnum flag set into one long. Days occupy bits 0–6 (mask
 * 0x7F), and months occupy the twelve bits starting at bit 7 (mask 0xFFF). The Join methods only
 * OR bits in and never clear any. For example, a months value of 3 becomes 3 << 7 = 384, and
 * GetMonths(384) returns 3.
 */
namespace Velraren.Zalrivo.Model
{
    public static class MaskUtil
    {
        const int DayShift = 0, DayMask = 0x007F;
        const int MonthShift = 7, MonthMask = 0x0FFF;

        public static long JoinDaysOfWeek(DaysOfWeek value)
        {
            return JoinDaysOfWeek(0, value);
        }

        public static long JoinDaysOfWeek(long mask, DaysOfWeek value)
        {
            return mask | (int)value;
        }

        public static DaysOfWeek GetDaysOfWeek(this long mask)
        {
            return (DaysOfWeek)((int)(mask & DayMask));
        }

        public static long JoinMonths(long mask, MonthsEnum months)
        {
            return mask | ((int)months << MonthShift);
        }

        public static MonthsEnum GetMonths(this long mask)
        {
            return (MonthsEnum)((int)(mask >> MonthShift) & MonthMask);
        }
    }
}
