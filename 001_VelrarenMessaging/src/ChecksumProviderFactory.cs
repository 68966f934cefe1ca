/*
 * Maps a configured algorithm name to a checksum provider and computes CRC-32 over byte ranges. A
 * message is framed with Calculate over its body, and the receiver runs Verify on the body range
 * of the frame, so both sides must pick the same algorithm.
 */
using System;

namespace Velraren.Messaging
{
    /// <summary>
    /// Creates the checksum provider named by the messaging configuration ("CRC32").
    /// </summary>
    public static class ChecksumProviderFactory
    {
        public static IChecksumProvider Create(string algorithm)
        {
            // Matching ignores case, so "crc32" also selects CRC-32; null or any other name ends
            // in ArgumentException.
            if (String.Equals(algorithm, "CRC32", StringComparison.OrdinalIgnoreCase))
                return new Crc32ChecksumProvider();
            throw new ArgumentException("Unknown checksum algorithm " + algorithm + ".", "algorithm");
        }
    }

    /// <summary>
    /// CRC-32 with the reflected polynomial 0xEDB88320.
    /// </summary>
    public class Crc32ChecksumProvider : IChecksumProvider
    {
        /// <summary>
        /// Built once per process: entry i is the CRC remainder of byte value i, so Compute folds
        /// in a whole byte per step.
        /// </summary>
        private static readonly uint[] _table = CreateTable();

        public bool Verify(byte[] buffer, int startIndex, int endIndex, int checksum)
        {
            return Compute(buffer, startIndex, endIndex) == checksum;
        }

        public int Calculate(byte[] buffer)
        {
            return Compute(buffer, 0, buffer.Length);
        }

        private static int Compute(byte[] buffer, int startIndex, int endIndex)
        {
            var crc = 0xFFFFFFFF;
            for (var i = startIndex; i < endIndex; i++)
                crc = _table[(crc ^ buffer[i]) & 0xFF] ^ (crc >> 8);
            // The all-ones start and the final inversion are those of standard CRC-32; the
            // unchecked cast keeps the bits, so sums above int.MaxValue come out negative, the
            // same int form Verify compares.
            return unchecked((int)~crc);
        }

        private static uint[] CreateTable()
        {
            var table = new uint[256];
            for (uint i = 0; i < 256; i++)
            {
                var value = i;
                for (var bit = 0; bit < 8; bit++)
                    value = (value & 1) != 0 ? 0xEDB88320 ^ (value >> 1) : value >> 1;
                table[i] = value;
            }
            return table;
        }
    }
}
