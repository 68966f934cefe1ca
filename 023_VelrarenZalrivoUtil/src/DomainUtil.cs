/*
 * Dot-based checks and splitting for DNS host names.
 */
using System;
using System.Linq;

namespace Velraren.Zalrivo.Util
{
    public sealed class DomainUtil
    {
        public static bool IsFQDN(string input)
        {
            string[] splittedInput = input.Split('.');
            
            if(splittedInput.Length > 1)
            {
                return true;
            }

            return false;
        }

        public static string[] SplitDNSHostname(string input)
        {
            return input.Split('.').Reverse<string>().ToArray<string>();
        }
    }
}
