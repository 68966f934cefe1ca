/*
 * Rotates the lowest size bits of an integer left by one place, and formats integers in binary.
 * GenLowerBits builds a mask of size ones, which RotateLeft uses to drop the bit shifted out and
 * any bits above size.
 */
using System;

namespace Velraren.Zalrivo.Util
{
    public static class BitwiseUtil
    {
        public static int RotateLeft(int value, int size)
        {
            int lowerBits = GenLowerBits(size);

            if (size < 1)
            {
                throw new ArgumentException("Invalid size of the circular buffer");
            }

            int maskedValue;

            // The top bit of the window wraps to bit 0; for example size 4 and value 1010: shifted
            // and ORed gives 10101, masked with 1111 gives 0101, which is 5.
            bool mostSignificant = (value & (1 << (size - 1))) == (1 << (size - 1));
            if (!mostSignificant)
            {
                maskedValue = (value << 1) & lowerBits;
            }
            else
            {
                maskedValue = ((value << 1) | 1) & lowerBits;
            }

            return maskedValue;
        }

        public static string ToBitString(this int value)
        {
            return Convert.ToString(value, 2);
        }

        /// <summary>
        /// For size 1 or less the loop does not run and the result is 1.
        /// </summary>
        public static int GenLowerBits(int size)
        {
            int lowerBits = 0x1;
            for (int i = 1; i < size; i++)
            {
                lowerBits = (lowerBits << 1) | 0x1;
            }
            return lowerBits;
        }
    }
}
