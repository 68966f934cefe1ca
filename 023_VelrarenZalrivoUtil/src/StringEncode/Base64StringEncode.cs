/*
 * Encodes a string as Base64 of the UTF-8 bytes of a fixed two-character prefix plus the text, and
 * decodes by reversing that and cutting the prefix off. For example "hi" becomes the bytes of
 * "b?hi" and then "Yj9oaQ==".
 */
using System;
using System.Text;

namespace Velraren.Zalrivo.Util.StringEncode
{
    class Base64StringEncode : IStringEncode
    {
        private const string EncodePrefix = "b?";

        public string Encode(string encode)
        {
            byte[] inputString = new byte[encode.Length + EncodePrefix.Length];
            inputString = Encoding.UTF8.GetBytes(EncodePrefix + encode);
            return Convert.ToBase64String(inputString);
        }

        public string Decode(string decode)
        {
            UTF8Encoding utf8Encoder = new UTF8Encoding();
            Decoder decoder = utf8Encoder.GetDecoder();
            // Throws FormatException when the input is not valid Base64.
            byte[] base64DecodedString = Convert.FromBase64String(decode);
       
            int charCount = decoder.GetCharCount(base64DecodedString, 0, base64DecodedString.Length);
            char[] decodedChar = new char[charCount];

            decoder.GetChars(base64DecodedString, 0, base64DecodedString.Length, decodedChar, 0);

            string result = new string(decodedChar);

            // The first two characters are removed without checking they are the prefix; a decoded
            // result shorter than two characters throws ArgumentOutOfRangeException.
            return result.Substring(EncodePrefix.Length);
        }
    }
}
