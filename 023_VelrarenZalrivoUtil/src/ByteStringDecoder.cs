/*
 * Converts strings to and from uppercase hexadecimal text of their UTF-16 little-endian bytes, for
 * example "A" becomes "4100", and also turns byte arrays into the same kind of hex text.
 */
using System;
using System.Text;

namespace Velraren.Zalrivo.Util
{
    public static class ByteStringDecoder
    {
        public static string ToByteString(this string str)
        {
            return BitConverter.ToString(Encoding.Unicode.GetBytes(str)).Replace("-", string.Empty);
        }

        public static string FromByteString(this string byteString)
        {
            // Each byte needs two hex digits. A non-hex pair makes Convert.ToByte throw a
            // FormatException.
            if (byteString.Length % 2 != 0)
            {
                throw new ArgumentException("Invalid input string!");
            }

            int bytesCount = (byteString.Length / 2);

            byte[] bytes = new byte[bytesCount];

            for (int i = 0; i < bytesCount; ++i)
            {
                bytes[i] = Convert.ToByte(byteString.Substring(2 * i, 2), 16);
            }

            return Encoding.Unicode.GetString(bytes);
        }

        public static string ToByteString(this byte[] bytes)
        {
            return BitConverter.ToString(bytes).Replace("-", string.Empty);
        }
    }
}
