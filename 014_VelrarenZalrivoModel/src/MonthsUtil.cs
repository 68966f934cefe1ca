/*
 * Maps the current UTC month m to the single MonthsEnum bit 1 << (m - 1), so March gives 4. Next
 * returns the following month's bit, wrapping December to January.
 */
using System;

namespace Velraren.Zalrivo.Model
{
    public static class MonthsUtil
    {
        public static MonthsEnum Today
        {
            get
            {
                return (MonthsEnum)( 1 << (DateTime.UtcNow.Month - 1));
            }
        }

        public static MonthsEnum Next
        {
            get
            {
                if (Today == MonthsEnum.December)
                {
                    return MonthsEnum.January;
                }
                return (MonthsEnum)( 1 << DateTime.UtcNow.Month);
            }
        }

        /// <summary>
        /// Steps forward one month at a time from the current UTC month, wrapping after December,
        /// and counts the steps until a month in mask is reached. In March with a mask holding bit
        /// 16 (May), it returns 2. A mask with only the current month, or no month at all, reaches
        /// 12 steps and returns 0.
        /// </summary>
        public static int TillNext(this MonthsEnum mask)
        {
            MonthsEnum currentMonth = Today;
            int ret = 0;
            do
            {
                if (currentMonth == MonthsEnum.December)
                {
                    currentMonth = MonthsEnum.January;
                }
                else
                {
                    currentMonth = (MonthsEnum)((int)currentMonth << 1);
                }
                ret++;

                if (ret == 12)
                {
                    return 0;
                }
            }
            while ((currentMonth & mask) == 0);

            return ret;
        }
    }
}
