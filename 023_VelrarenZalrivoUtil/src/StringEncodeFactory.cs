/*
 * Turns a StringEncodeAlgorithm value into a new encoder object on each call.
 */
using System;
using Velraren.Zalrivo.Util.StringEncode;

namespace Velraren.Zalrivo.Util
{
    public class StringEncodeFactory
    {
        public static IStringEncode CreateEncode(StringEncodeAlgorithm algorithm)
        {
            switch (algorithm)
            {
                case StringEncodeAlgorithm.Base64:
                    return new Base64StringEncode();

                case StringEncodeAlgorithm.None:
                    return new NoEncode();

                // Any other value, including an undefined number cast to the enum, throws
                // NotImplementedException.
                default: throw new NotImplementedException("Unknown encode algorithm: " + algorithm);
            }
        }
    }
}
